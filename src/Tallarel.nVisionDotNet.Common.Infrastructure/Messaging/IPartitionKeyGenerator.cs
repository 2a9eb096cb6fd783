using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

/// <summary>
/// An override, when given, wins over the key derived from the call context.
/// </summary>
public interface IPartitionKeyGenerator
{
    /// <summary>
    /// Generates the partition key for a message object. Extracts the agent id from the base path in the `CallContext`. If the
    /// `callContext` is null, the override will be returned if provided or an empty string.
    /// </summary>
    /// <param name="message">The incoming message</param>
    /// <param name="callContext">CallContext of the current scope</param>
    /// <param name="partitionKeyOverride">When a value is provided this has higher precedence</param>
    /// <returns>Partition key in the following format: `{messageName}:{agentId}`.</returns>
    public string GetPartitionKey(IMessage message, CallContext callContext, string partitionKeyOverride);
}
