/*
 * Raised by the first Device.Delete call; it carries only the device id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Events
{
    public class DeviceDeletedEvent : DeviceDomainEvent
    {
        protected DeviceDeletedEvent() { }

        public DeviceDeletedEvent(int id) : base(id) { }
    }
}
