/*
 * Command record carrying the IDs of devices to delete and uninstall agents from. Its declared
 * result type is the matching result DTO.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;

public record DeleteDevicesAndUninstallAgentsCommand : IProxyCommand<DeleteDevicesAndUninstallAgentsResultDto>
{
    public required IReadOnlyCollection<int> DeviceIds { get; init; }
}
