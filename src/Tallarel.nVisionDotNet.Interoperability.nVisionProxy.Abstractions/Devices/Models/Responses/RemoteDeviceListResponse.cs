/*
 * Wraps the remote device entries in one required collection.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses
{
    public class RemoteDeviceListResponse
    {
        public required ICollection<RemoteDevice> List { get; init; }
    }
}
