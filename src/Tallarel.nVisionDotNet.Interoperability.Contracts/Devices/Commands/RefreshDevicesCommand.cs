using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Commands;

/// <summary>
/// Forces to refresh data of all devices
/// </summary>
[FixedPartitioningStrategy(partitionKey:"Device")]
public class RefreshDevicesCommand : IAsyncCommand
{

}
