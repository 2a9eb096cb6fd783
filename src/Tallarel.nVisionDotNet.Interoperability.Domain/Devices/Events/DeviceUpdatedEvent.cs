/*
 * Lists the fields that one Device.Update call changed, each as an old/new pair. Fields that kept
 * their value stay null, so at least one property is set whenever Device.Update raises the event.
 */
using Tallarel.nVisionDotNet.Common.Domain.Updates;
using System;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Events
{
    public class DeviceUpdatedEvent : DeviceDomainEvent
    {
        public PropertyUpdated<string>? FriendlyName { get; init; }

        public PropertyUpdated<string>? DeviceName { get; init; }

        /// <summary>
        /// DNS and IP are filled from the entity's Dns and Ip properties.
        /// </summary>
        public PropertyUpdated<string>? DNS { get; init; }

        public PropertyUpdated<string>? IP { get; init; }

        public PropertyUpdated<int?>? DepartmentId { get; init; }

        public PropertyUpdated<Guid?>? AgentId { get; init; }

        public PropertyUpdated<bool>? IsVncEnabled { get; init; }

        protected DeviceUpdatedEvent() { }

        public DeviceUpdatedEvent(int deviceId) : base(deviceId) { }
    }
}
