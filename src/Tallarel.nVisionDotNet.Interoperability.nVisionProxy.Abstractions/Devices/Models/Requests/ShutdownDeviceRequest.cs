/*
 * Request to shut down one device, chosen by id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests
{
    public class ShutdownDeviceRequest : RequestBase
    {
        public required int DeviceId { get; init; }
    }
}
