/*
 * Converts command envelopes to and from JSON text. Deserialization can return null, so callers
 * must check the result.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

public interface IJsonMessageSerializer
{
    public string SerializeCommand(CommandEnvelope commandEnvelope);
    public CommandEnvelope? DeserializeCommand(string serializedEnvelope);
}
