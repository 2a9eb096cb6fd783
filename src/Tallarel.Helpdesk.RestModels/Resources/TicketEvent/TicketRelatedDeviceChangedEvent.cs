/*
 * Related device change event storing the old and new device names.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketRelatedDeviceChangedEvent : TicketEvent
    {
        public string NewRelatedDeviceName { get; set; }
        public string OldRelatedDeviceName { get; set; }
    }
}
