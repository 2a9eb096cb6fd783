/*
 * Parameterless query asking for every device, answered with a DeviceListDto wrapper.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;

public record GetAllDevicesQuery() : IQuery<DeviceListDto>;
