/*
 * Raised by Device.Create and when Update revives a deleted device; it carries only the id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Events
{
    public class DeviceCreatedEvent : DeviceDomainEvent
    {
        protected DeviceCreatedEvent() { }

        public DeviceCreatedEvent(int id) : base(id) { }
    }
}
