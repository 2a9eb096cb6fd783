/*
 * Deletes a priority only when it is not the default and no unclosed ticket uses it.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Priorities.Exceptions;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Application.Priorities
{
    public class PriorityRemovalService : IPriorityRemovalService
    {
        private readonly IPriorityRepository _priorityRepository;
        private readonly IPriorityUsagesService _priorityUsagesService;

        public PriorityRemovalService(IPriorityRepository priorityRepository,
            IPriorityUsagesService priorityUsagesService)
        {
            _priorityRepository = priorityRepository;
            _priorityUsagesService = priorityUsagesService;
        }

        public void RemovePriority(Guid priorityId)
        {
            // Throws CannotRemoveDefaultPriorityException when the loaded priority is flagged
            // Default.
            Require.IsFalse<CannotRemoveDefaultPriorityException>(_priorityRepository.Get(priorityId).Default);

            // Closed tickets do not block removal. When unclosed ones exist, the exception is
            // built from that list and identifies each ticket by its Subject.
            var unclosedTicketsWithPriority = _priorityUsagesService.GetUnclosedTicketsWithPriorityUsage(priorityId);
            Require.IsEmpty(unclosedTicketsWithPriority, () => new CannotRemoveException<Ticket>(
                unclosedTicketsWithPriority, ticket => ticket.Subject));
            
            _priorityRepository.Delete(priorityId);
        }
    }
}
