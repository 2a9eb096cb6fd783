/*
 * Decides the partition key for an outgoing message. A caller-supplied override wins unless the
 * message type's partitioning strategy attribute forbids overrides. Otherwise the attribute
 * computes the key, and messages without an attribute fall back to a fixed strategy keyed on
 * SystemContext.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

internal class PartitionKeyGenerator : IPartitionKeyGenerator
{
    internal static readonly PartitioningStrategyAttribute DefaultPartitioningStrategy =
        new FixedPartitioningStrategyAttribute(SystemContext, false);

    internal const string SystemContext = "SystemContext";

    public string GetPartitionKey(IMessage message, CallContext callContext, string? partitionKeyOverride)
    {
        var messageType = message.GetType();

        var partitioningStrategyAttribute =
            PartitioningStrategyAttributeProvider.GetMessagePartitioningStrategy(messageType);

        // Example: the override "tenant-7" on a type whose attribute has AllowOverride false
        // throws. On a type with no attribute it is returned as is, because the property pattern
        // below does not match null.
        if (partitionKeyOverride != null)
        {
            if (partitioningStrategyAttribute is { AllowOverride: false })
            {
                throw new InvalidOperationException(
                    $"Message '{messageType.Name}' does not allow for partition key override.");
            }
            
            return partitionKeyOverride;
        }

        if (partitioningStrategyAttribute != null)
        {
            // A strategy that returns null is treated as a broken implementation instead of
            // falling through to the default.
            return partitioningStrategyAttribute.GeneratePartitionKey(message, callContext)
                ?? throw new InvalidOperationException(
                    $"{partitioningStrategyAttribute.GetType().Name} generated null partition key - fix partitioning strategy implementation.");
        }

        var defaultPartitioningStrategy = GetDefaultPartitioningStrategy(messageType);

        return defaultPartitioningStrategy.GeneratePartitionKey(message, callContext);
    }

    internal static PartitioningStrategyAttribute GetDefaultPartitioningStrategy(Type messageType)
    {
        return DefaultPartitioningStrategy;
    }
}
