/*
 * Positional query record asking for one DeviceWithDepartmentDto by device ID.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;

public record GetDotnetDeviceByIdQuery(int Id) : IQuery<DeviceWithDepartmentDto>;
