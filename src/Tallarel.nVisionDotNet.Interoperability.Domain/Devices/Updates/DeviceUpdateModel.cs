/*
 * The full set of device values for Device.Create and Update. Every field is applied, so a field
 * left at its default sets the device to null or false.
 */
using System;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Updates
{
    public struct DeviceUpdateModel
	{
        public string FriendlyName { get; init; }

        public string DeviceName { get; init; }

        public string Dns { get; init; }

        public string Ip { get; init; }

        public int? DepartmentId { get; init; }

        public Guid? AgentId { get; init; }

        public bool IsVncEnabled { get; init; }
    }
}
