using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;

/// <summary>
/// Forces to refresh inventory data of given device
/// </summary>
[FixedPartitioningStrategy(partitionKey:"Device")]
public class RefreshDeviceCommand : IAsyncCommand
{
    /// <summary>
    /// ID of a device to refresh
    /// </summary>
    public required int DeviceId {get; init;}
}
