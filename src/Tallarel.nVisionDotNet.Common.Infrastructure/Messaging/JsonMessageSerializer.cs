/*
 * Converts command envelopes to and from JSON strings by passing both directions to the injected
 * polymorphic serializer.
 */
using Tallarel.nVisionDotNet.Common.App.Json;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

internal class JsonMessageSerializer : IJsonMessageSerializer
{
    private readonly IJsonPolymorphicSerializer _jsonPolymorphicSerializer;
    
    public JsonMessageSerializer(IJsonPolymorphicSerializer jsonPolymorphicSerializer)
    {
        _jsonPolymorphicSerializer = jsonPolymorphicSerializer;
    }

    public string SerializeCommand(CommandEnvelope commandEnvelope)
    {
        return _jsonPolymorphicSerializer.Serialize(commandEnvelope);
    }

    /// <summary>
    /// The result is nullable, so callers must check it before use.
    /// </summary>
    public CommandEnvelope? DeserializeCommand(string serializedEnvelope)
    {
        return _jsonPolymorphicSerializer.Deserialize<CommandEnvelope>(serializedEnvelope);
    }
}
