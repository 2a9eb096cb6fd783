using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;

/// <summary>
/// Command for moving selected devices to another department
/// </summary>
public class MoveDevicesToDepartmentCommand : IProxyCommand<MoveDevicesToDepartmentResultDto>
{
    /// <summary>
    /// List of device identifiers
    /// </summary>
    public required IReadOnlyCollection<int> DeviceIds { get; init; }

    /// <summary>
    /// New department identifier
    /// </summary>
    public required int DepartmentId { get; init; }
}
