/*
 * Positional query record asking for the full DeviceDetailDto of one device by ID.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;

public record GetDeviceDetailByIdQuery(int Id) : IQuery<DeviceDetailDto>;
