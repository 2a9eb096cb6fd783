/*
 * Abstract base for class attributes that compute a message's partition key from the message and
 * call context. AllowOverride is fixed at construction and only stored here, for callers to read.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;

namespace Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

[AttributeUsage(AttributeTargets.Class)]
public abstract class PartitioningStrategyAttribute : Attribute
{
    public abstract string GeneratePartitionKey(IMessage message, CallContext callContext);

    public bool AllowOverride { get; }

    protected PartitioningStrategyAttribute(bool allowOverride)
    {
        AllowOverride = allowOverride;
    }
}
