/*
 * Query for the devices of one map, selected by the required MapId and returned as DeviceListDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;

public record GetMapDevicesQuery : IQuery<DeviceListDto>
{
    public required int MapId { get; init; }
}
