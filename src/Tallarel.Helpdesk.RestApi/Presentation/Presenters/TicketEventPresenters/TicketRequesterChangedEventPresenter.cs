/*
 * Presents a requester change by copying the old and new requester full names onto the REST event
 * from the base presenter. Both names are read from the event itself, with no user lookup, so they
 * show the values recorded with the event.
 */
using DomainTicketRequesterChangedEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketRequesterChangedEvent;
using RestTicketRequesterChangedEvent =
    Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketRequesterChangedEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketRequesterChangedEventPresenter : ATicketEventPresenter<DomainTicketRequesterChangedEvent, RestTicketRequesterChangedEvent>
    {
        public override RestTicketRequesterChangedEvent Present(DomainTicketRequesterChangedEvent e)
        {
            RestTicketRequesterChangedEvent presentable = base.Present(e);
            presentable.NewRequesterFullName = e.NewRequesterFullName;
            presentable.OldRequesterFullName = e.OldRequesterFullName;
            return presentable;
        }
    }
}
