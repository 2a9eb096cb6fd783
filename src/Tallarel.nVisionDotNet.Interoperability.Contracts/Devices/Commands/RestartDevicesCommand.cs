using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;

/// <summary>
/// Command for restarting selected devices
/// </summary>
public record RestartDevicesCommand : IProxyCommand<RestartDevicesResultDto>
{
    /// <summary>
    /// List of device identifiers
    /// </summary>
    public required IReadOnlyCollection<int> DeviceIds { get; init; }
}
