/*
 * Request naming one device by id, sent with the session token.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests
{
    public class DeleteDeviceAndUninstallAgentRequest : RequestBase
    {
        public required int DeviceId { get; init; }
    }
}
