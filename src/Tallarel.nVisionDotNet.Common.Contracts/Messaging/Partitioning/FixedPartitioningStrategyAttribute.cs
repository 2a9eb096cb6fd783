/*
 * Partition strategy that returns the same configured key for every message, whatever the message
 * contents or call context. All messages of an annotated type therefore share one key.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;

namespace Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

public class FixedPartitioningStrategyAttribute : PartitioningStrategyAttribute
{
    public string PartitionKey { get; }

    public FixedPartitioningStrategyAttribute(string partitionKey, bool allowOverride = false): base(allowOverride)
    {
        PartitionKey = partitionKey;
    }
    
    public override string GeneratePartitionKey(IMessage message, CallContext callContext)
    {
        return PartitionKey;
    }
}
