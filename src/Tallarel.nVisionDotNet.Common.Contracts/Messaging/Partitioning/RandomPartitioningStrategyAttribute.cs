/*
 * Partition strategy that returns a new GUID string on every call. Even repeated calls for the
 * same message therefore get different keys.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;

namespace Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

public class RandomPartitioningStrategyAttribute : PartitioningStrategyAttribute
{
    public RandomPartitioningStrategyAttribute(bool allowOverride = false) : base(allowOverride)
    {
    }
    
    public override string GeneratePartitionKey(IMessage message, CallContext callContext)
    {
        return Guid.NewGuid().ToString();
    }
}
