/*
 * Request for the devices of one map, chosen by map id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests
{
    public class GetMapDevicesRequest : RequestBase
    {
        public required int MapId { get; init; }
    }
}
