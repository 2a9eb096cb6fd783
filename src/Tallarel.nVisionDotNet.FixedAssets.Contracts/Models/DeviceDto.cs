/*
 * Describes a device with its id, name, deleted flag, owning department and whether VNC is
 * enabled.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class DeviceDto
{
    public required int Id { get; init; }

    public required string Name { get; init; }

    public required bool Deleted { get; init; }

    public required DepartmentDto Department { get; init; }

    public required bool IsVncEnabled { get; init; }
}
