/*
 * Asynchronous command to refresh a single fixed asset by integer id, under "FixedAssets" fixed
 * partitioning.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;

[FixedPartitioningStrategy("FixedAssets", false)]
public record RefreshFixedAssetCommand(int FixedAssetId) : IAsyncCommand;
