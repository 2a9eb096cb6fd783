/*
 * Presents a working-time change by copying the old and new working-time values unchanged onto the
 * REST event the base presenter builds. No conversion or formatting happens here, so the client
 * receives exactly the values the event holds.
 */
using DomainTicketWorkingTimeChangedEvent = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketWorkingTimeChangedEvent;
using RestTicketWorkingTimeChangedEvent =
    Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketWorkingTimeChangedEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketWorkingTimeChangedEventPresenter : ATicketEventPresenter<DomainTicketWorkingTimeChangedEvent, RestTicketWorkingTimeChangedEvent>
    {
        public override RestTicketWorkingTimeChangedEvent Present(DomainTicketWorkingTimeChangedEvent e)
        {
            RestTicketWorkingTimeChangedEvent presentable = base.Present(e);
            presentable.NewWorkingTime = e.NewWorkingTime;
            presentable.OldWorkingTime = e.OldWorkingTime;
            return presentable;
        }
    }
}
