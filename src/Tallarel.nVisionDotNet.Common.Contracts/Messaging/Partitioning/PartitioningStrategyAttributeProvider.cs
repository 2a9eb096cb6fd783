using System.Reflection;

namespace Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

public static class PartitioningStrategyAttributeProvider
{
    /// <remarks>
    /// This only works with default partitioning - methods inside a message class are not supported.  
    /// </remarks>
    public static PartitioningStrategyAttribute? GetMessagePartitioningStrategy(this IMessage message)
    {
        return GetMessagePartitioningStrategy(message.GetType());
    }

    /// <remarks>
    /// This only works with default partitioning - methods inside a message class are not supported.  
    /// </remarks>
    public static PartitioningStrategyAttribute? GetMessagePartitioningStrategy(this Type messageType)
    {
        // Throws if more than one partitioning attribute is present; returns null when none is.
        return messageType.GetCustomAttribute<PartitioningStrategyAttribute>();
    }
}
