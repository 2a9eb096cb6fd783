/*
 * Base for device events: the int constructor passes the id and nameof(Device), which is "Device",
 * to DomainEvent<int>.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Events
{
	public abstract class DeviceDomainEvent : DomainEvent<int>
    {
        protected DeviceDomainEvent() { }
        protected DeviceDomainEvent(int entityId) : base(entityId, nameof(Device)) { }
    }
}
