/*
 * Presents a priority change by copying the old and new priority names onto the REST event the
 * base presenter builds. Names, not priority ids, are what reaches the client from this presenter.
 */
using DomainTicketPriorityChangedEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketPriorityChangedEvent;
using RestTicketPriorityChangedEvent = Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketPriorityChangedEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketPriorityChangedEventPresenter: ATicketEventPresenter<DomainTicketPriorityChangedEvent, RestTicketPriorityChangedEvent>
    {
        public override RestTicketPriorityChangedEvent Present(DomainTicketPriorityChangedEvent e)
        {
            RestTicketPriorityChangedEvent presentable = base.Present(e);
            presentable.NewPriorityName = e.NewPriorityName;
            presentable.OldPriorityName = e.OldPriorityName;
            return presentable;
        }
    }
}
