/*
 * Asynchronous command to refresh the fixed assets owned by one device, given its integer id,
 * under "FixedAssets" fixed partitioning.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;

[FixedPartitioningStrategy("FixedAssets", false)]
public record RefreshFixedAssetsOwnedByDeviceCommand(int DeviceId) : IAsyncCommand;
