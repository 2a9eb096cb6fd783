/*
 * Wraps the device entries in one required collection.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class DeviceListResponse
    {
        public required ICollection<Device> List { get; init; }
    }
}
