/*
 * Presents migrated ticket events with nothing added: the REST type is the generic TicketEvent, so
 * the base presenter's output is returned as it is.
 */
using DomainTicketMigratedEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketMigratedEvent;
using RestTicketMigratedEvent = Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketMigratedEventPresenter : ATicketEventPresenter<DomainTicketMigratedEvent, RestTicketMigratedEvent>
    {
    }
}
