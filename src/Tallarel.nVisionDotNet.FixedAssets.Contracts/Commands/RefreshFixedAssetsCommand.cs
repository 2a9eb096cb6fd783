/*
 * Parameterless asynchronous command to refresh fixed assets, under the same "FixedAssets" fixed
 * partitioning as the record commands.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Commands;

[FixedPartitioningStrategy("FixedAssets", false)]
public class RefreshFixedAssetsCommand : IAsyncCommand;
