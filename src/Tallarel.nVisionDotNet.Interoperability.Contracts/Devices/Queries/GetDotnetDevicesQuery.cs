/*
 * Paged query for DeviceWithDepartmentDto items, adding no members to its PageQueryV2 base.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;

public record GetDotnetDevicesQuery : PageQueryV2<DeviceWithDepartmentDto>;
