/*
 * Presents a status change by writing the old and new status, each as the string its ToString
 * produces, onto the REST event the base presenter builds. No other status data or lookup is
 * involved.
 */
using DomainTicketStatusChangedEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketStatusChangedEvent;
using RestTicketStatusChangedEvent = Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketStatusChangedEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketStatusChangedEventPresenter: ATicketEventPresenter<DomainTicketStatusChangedEvent, RestTicketStatusChangedEvent>
    {
        public override RestTicketStatusChangedEvent Present(DomainTicketStatusChangedEvent e)
        {
            RestTicketStatusChangedEvent presentable = base.Present(e);
            presentable.OldStatus = e.OldStatus.ToString();
            presentable.NewStatus = e.NewStatus.ToString();
            return presentable;
        }
    }
}
