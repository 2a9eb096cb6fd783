/*
 * Request to restart one device, chosen by id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests
{
    public class RestartDeviceRequest : RequestBase
    {
        public required int DeviceId { get; init; }
    }
}
