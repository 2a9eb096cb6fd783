/*
 * Moves a priority within the ordering and renumbers the whole list to consecutive Orders starting
 * at 0. Both operations share one static lock and sort all priorities by Order. They reposition
 * the chosen priority in memory, then write back only the Orders that changed, raising a
 * PriorityUpdated event for each one before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Priorities.DomainEvents;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.Application.Priorities
{
    public class PriorityOrderingService : IPriorityOrderingService
    {
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        private readonly IPriorityRepository _priorityRepository;
        private readonly IUnitOfWork _unitOfWork;

        public PriorityOrderingService(IOriginContext originContext, IUnitOfWork unitOfWork,
            IPriorityRepository priorityRepository, IEventBus eventBus)
        {
            _originContext = originContext;
            _unitOfWork = unitOfWork;
            _priorityRepository = priorityRepository;
            _eventBus = eventBus;
        }

        /// <summary>
        /// The moved item is removed first so the target's index is correct. For orders A0 B1 C2
        /// D3, putting A after C gives B C A D, so B, C and A get new orders and events while D
        /// keeps 3. Passing the same id for both arguments throws from Single, because that
        /// priority was already removed from the list.
        /// </summary>
        public void PutAfter(Guid priorityId, Guid targetPriorityId)
        {
            lock (LockObject)
            {
                var priorities = _priorityRepository.GetAll().OrderBy(p => p.Order).ToList();
                var priorityToPut = priorities.Single(p => p.Id == priorityId);
            
                priorities.Remove(priorityToPut);
            
                var targetPriority = priorities.Single(p => p.Id == targetPriorityId);
                priorities.Insert(priorities.IndexOf(targetPriority) + 1, priorityToPut);

                for (int i = 0; i < priorities.Count; i++)
                {
                    if (priorities[i].Order == i)
                        continue;

                    priorities[i].Order = i;

                    _eventBus.Trigger(new PriorityUpdated(priorities[i].Id, _originContext.Origin));
                }
                
                _unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Uses the same renumbering as PutAfter, with the item inserted at index 0. If the orders
        /// are already 0 to n-1 and the priority is already first, no Order changes and no events
        /// fire, though SaveChanges still runs.
        /// </summary>
        public void PutFirst(Guid priorityId)
        {
            lock (LockObject)
            {
                var priorities = _priorityRepository.GetAll().OrderBy(p => p.Order).ToList();
                var priorityToPut = priorities.Single(p => p.Id == priorityId);
            
                priorities.Remove(priorityToPut);
                priorities.Insert(0, priorityToPut);
            
                for (var i = 0; i < priorities.Count; i++)
                {
                    if (priorities[i].Order == i)
                        continue;
                    
                    priorities[i].Order = i;
                
                    _eventBus.Trigger(new PriorityUpdated(priorities[i].Id, _originContext.Origin));
                }
                
                _unitOfWork.SaveChanges();
            }
        }

        private static readonly object LockObject = new object();
    }
}
