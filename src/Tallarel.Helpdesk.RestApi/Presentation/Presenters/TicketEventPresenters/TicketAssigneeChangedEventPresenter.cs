/*
 * Presents an assignee change with the new and old assignee names. For changes made by an
 * automation through a ticket assignment, it also reports whether that assignment still exists.
 * The check asks the injected repository for the assignment and treats its not-found exception as
 * removal.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using Tallarel.Helpdesk.TicketAssignments;
using System;
using RestTicketAssignment = Tallarel.Helpdesk.RestModels.Resources.TicketAssignment;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    [Presenter(typeof(TicketAssigneeChangedEvent))]
    public class TicketAssigneeChangedEventPresenter : ATicketEventPresenter<TicketAssigneeChangedEvent, RestModels.Resources.TicketEvent.TicketAssigneeChangedEvent>
    {
        private readonly ITicketAssignmentRepository _ticketAssignmentRepository;

        public TicketAssigneeChangedEventPresenter(ITicketAssignmentRepository ticketAssignmentRepository)
        {
            _ticketAssignmentRepository = ticketAssignmentRepository;
        }

        public override RestModels.Resources.TicketEvent.TicketAssigneeChangedEvent Present(TicketAssigneeChangedEvent e)
        {
            var restTicketAssigneeChangedEvent = base.Present(e);

            restTicketAssigneeChangedEvent.NewAssigneeFullName = e.NewAssigneeFullName;
            restTicketAssigneeChangedEvent.OldAssigneeFullName = e.OldAssigneeFullName;

            // TicketAssignmentRemoved has three values. It is null when the origin is not
            // Automation or carries no assignment id, false when the assignment is found, and true
            // when the lookup throws not-found.
            if (e.Origin.Type == DomainCore.OriginContext.OriginType.Automation && e.Origin.TicketAssignmentId != null)
            {
                try
                {
                    // The result is discarded; the call serves only as an existence check. Other
                    // exceptions are not caught and propagate.
                    _ticketAssignmentRepository.Get((Guid) e.Origin.TicketAssignmentId);
                    restTicketAssigneeChangedEvent.TicketAssignmentRemoved = false;
                }
                catch (NotFoundException<TicketAssignment>)
                {
                    restTicketAssigneeChangedEvent.TicketAssignmentRemoved = true;
                }
            }
            else
            {
                restTicketAssigneeChangedEvent.TicketAssignmentRemoved = null;
            }

            return restTicketAssigneeChangedEvent;
        }
    }
}
