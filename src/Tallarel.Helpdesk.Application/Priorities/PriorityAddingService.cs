/*
 * Adds a priority at the end of the ordering.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.Priorities;

namespace Tallarel.Helpdesk.Application.Priorities
{
    public class PriorityAddingService : IPriorityAddingService
    {
        private readonly IPriorityRepository _priorityRepository;
        private readonly IUnitOfWork _unitOfWork;

        public PriorityAddingService(IPriorityRepository priorityRepository, IUnitOfWork unitOfWork)
        {
            _priorityRepository = priorityRepository;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// The new priority takes the highest existing Order plus one, so with orders 0 to 3 it
        /// gets 4. The static lock stops two adds through this service from reading the same
        /// maximum and saving equal orders.
        /// </summary>
        public Priority AddPriority(string name)
        {
            lock (LockObject)
            {
                var maxOrder = _priorityRepository.GetAll().Max(p => p.Order);
                var priority = new Priority(name: name) { Order = maxOrder + 1 };
            
                _priorityRepository.Add(priority);
                _unitOfWork.SaveChanges();

                return priority;
            }
        }

        private static readonly object LockObject = new object();
    }
}
