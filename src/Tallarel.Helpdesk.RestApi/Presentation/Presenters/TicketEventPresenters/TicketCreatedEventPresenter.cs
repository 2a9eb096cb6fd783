/*
 * Presents a ticket-created event by copying its subject onto the REST object the base presenter
 * builds; no other fields are added here.
 */
using DomainTicketCreatedEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketCreatedEvent;
using RestTicketCreatedEvent = Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketCreatedEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketCreatedEventPresenter : ATicketEventPresenter<DomainTicketCreatedEvent, RestTicketCreatedEvent>
    {
        public override RestTicketCreatedEvent Present(DomainTicketCreatedEvent e)
        {
            var presentable = base.Present(e);
            presentable.Subject = e.Subject;
            return presentable;
        }
    }
}
