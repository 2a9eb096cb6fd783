/*
 * Base for the ticket event presenters: it fills the fields common to every event. Derived
 * presenters call it first and then add their own fields to the same object.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources;
using RestTicketEvent = Tallarel.Helpdesk.RestModels.Resources.TicketEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public abstract class ATicketEventPresenter<TPresentable, TDto> : IPresenter<TPresentable, TDto>
        where TPresentable : TicketEvent
        where TDto : RestTicketEvent.TicketEvent, new()
    {
        public virtual TDto Present(TPresentable @event)
        {
            // The new() constraint on TDto lets this one method create the concrete event
            // resource. Ticket and Origin must be non-null, while the automation-run and
            // ticket-assignment origin ids are optional and become null when absent.
            var ticketEvent = new TDto
            {
                Id = @event.Id.ToString(),
                TicketId = @event.Ticket.Id.ToString(),
                TicketDisplayId = @event.Ticket.DisplayId,
                Type = @event.Type.ToString(),
                Origin = new Origin
                {
                    OriginType = @event.Origin.Type.ToString(),
                    UserId = @event.Origin.UserId,
                    AutomationRunId = @event.Origin.AutomationRunId?.ToString(),
                    TicketAssignmentId = @event.Origin.TicketAssignmentId?.ToString()
                },
                CreationDate = @event.CreationDate,
                TicketSubject = @event.Ticket.Subject
            };

            return ticketEvent;
        }
    }
}
