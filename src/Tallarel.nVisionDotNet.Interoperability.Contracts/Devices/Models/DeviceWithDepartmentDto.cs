/*
 * Device shape returned by the Dotnet device queries. DepartmentId and Department may stay null,
 * and Department alone can be set after construction.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

public class DeviceWithDepartmentDto
{
    public required int Id { get; init; }
    public required string Name { get; init; }
    public required string FriendlyName { get; init; }
    public required string Dns { get; init; }
    public required string Ip { get; init; }
    public int? DepartmentId { get; init; }
    public DotnetDepartmentDto? Department { get; set; }
}
