/*
 * Builds the REST model for a change of a ticket's related device. ToBaseRest copies the shared
 * event fields, and the old and new devices are presented through the injected device presenter.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Device = Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.Device;
using DeviceRest = Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketEventPresenters
{
    public class TicketRelatedDeviceChangedEventPresenter : IPresenter<TicketRelatedDeviceChangedEvent, TicketRelatedDeviceChangedEventRest>
    {
        private readonly IPresenter<Device, DeviceRest> _devicePresenter;

        public TicketRelatedDeviceChangedEventPresenter(IPresenter<Device, DeviceRest> devicePresenter)
        {
            _devicePresenter = devicePresenter;
        }

        public TicketRelatedDeviceChangedEventRest Present(TicketRelatedDeviceChangedEvent e)
        {
            var ticketRelatedDeviceChangedEventRest = e
                .ToBaseRest<TicketRelatedDeviceChangedEvent, TicketRelatedDeviceChangedEventRest>();

            // Each side is presented only when it is set, so the device presenter is never called
            // with null. Linking a device where none existed gives a null OldRelatedDevice, and
            // removing one gives a null NewRelatedDevice.
            ticketRelatedDeviceChangedEventRest.NewRelatedDevice = e.NewRelatedDevice != null ? _devicePresenter.Present(e.NewRelatedDevice) : null;
            ticketRelatedDeviceChangedEventRest.OldRelatedDevice = e.OldRelatedDevice != null ? _devicePresenter.Present(e.OldRelatedDevice) : null;

            return ticketRelatedDeviceChangedEventRest;
        }
    }
}
