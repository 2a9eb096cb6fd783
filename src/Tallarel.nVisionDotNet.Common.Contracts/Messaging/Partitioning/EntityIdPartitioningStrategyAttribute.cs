/*
 * Builds a partition key per entity. Reflection reads a named public instance property from the
 * message, and the key joins the message's runtime type name with that value. Messages of the same
 * type with the same id share a key, and the call context is not used.
 */
using System.Reflection;
using Tallarel.nVisionDotNet.Common.Contracts.Context;

namespace Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;

public class EntityIdPartitioningStrategyAttribute : PartitioningStrategyAttribute
{
    public string EntityIdPropertyName { get; }

    public EntityIdPartitioningStrategyAttribute(string entityIdPropertyName, bool allowOverride = false):base(allowOverride)
    {
        EntityIdPropertyName = entityIdPropertyName;
    }
    
    public override string GeneratePartitionKey(IMessage message, CallContext callContext)
    {
        var messageType = message.GetType();
        var messageTypeName = messageType.Name;
        // The lookup is case-sensitive and ignores non-public and static properties, so any
        // mismatch ends in the exception below.
        var property = messageType.GetProperty(EntityIdPropertyName, BindingFlags.Public | BindingFlags.Instance);
        if (property == null)
        {
            throw new InvalidOperationException($"Property '{EntityIdPropertyName}' not found on message type '{messageTypeName}'.");
        }

        var propertyValue = property.GetValue(message);
        if(propertyValue==null)
        {
            throw new InvalidOperationException($"Property '{EntityIdPropertyName}' value is null on message type '{messageTypeName}'.");
        }
        
        // Interpolation formats the value with ToString; for example, type OrderUpdated with id 42
        // gives "OrderUpdated:42".
        return $"{messageTypeName}:{propertyValue}";
    }
}
