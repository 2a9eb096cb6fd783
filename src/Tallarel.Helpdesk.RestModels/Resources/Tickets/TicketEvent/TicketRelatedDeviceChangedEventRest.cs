/*
 * REST form of a related-device change, typed RelatedDeviceChanged by its constructor. The old and
 * new Device are not marked Required, so either may be null. The alias pins Device to the Devices
 * REST type.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    using Device = Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device;

    public class TicketRelatedDeviceChangedEventRest : TicketEventRest
    {
        public TicketRelatedDeviceChangedEventRest() : base(TicketEventType.RelatedDeviceChanged)
        {
        }

        public Device NewRelatedDevice { get; set; }
        public Device OldRelatedDevice { get; set; }
    }
}
