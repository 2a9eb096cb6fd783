/*
 * Presents a related-device change by copying the old and new device names onto the REST event the
 * base presenter builds. Only names are carried over; this presenter sends no device id to the
 * client.
 */
using DomainTicketRelatedDeviceChangedEvent =
    Tallarel.Helpdesk.DomainModel.TicketEvents.TicketRelatedDeviceChangedEvent;
using RestTicketRelatedDeviceChangedEvent =
    Tallarel.Helpdesk.RestModels.Resources.TicketEvent.TicketRelatedDeviceChangedEvent;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketEventPresenters
{
    public class TicketRelatedDeviceChangedEventPresenter: ATicketEventPresenter<DomainTicketRelatedDeviceChangedEvent, RestTicketRelatedDeviceChangedEvent>
    {
        public override RestTicketRelatedDeviceChangedEvent Present(DomainTicketRelatedDeviceChangedEvent e)
        {
            var presentable = base.Present(e);
            presentable.NewRelatedDeviceName = e.NewRelatedDeviceName;
            presentable.OldRelatedDeviceName = e.OldRelatedDeviceName;
            return presentable;
        }
    }
}
