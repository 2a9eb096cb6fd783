/*
 * Converts a command envelope into a CommandRow for storage. The whole envelope is serialized into
 * the payload, and its id, timestamps, user id, recipient module and partition key are copied into
 * their own columns. The command's friendly type name goes into CommandType.
 */
using System.Text.Json;
using Tallarel.nVisionDotNet.Common.App.Extensions;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

internal class CommandRowMapper : ICommandRowMapper
{
    private readonly IJsonMessageSerializer _jsonMessageSerializer;

    public CommandRowMapper(IJsonMessageSerializer jsonMessageSerializer)
    {
        _jsonMessageSerializer = jsonMessageSerializer;
    }

    public CommandRow MapToCommandRow(CommandEnvelope commandEnvelope)
    {
        string payload = _jsonMessageSerializer.SerializeCommand(commandEnvelope);

        return new CommandRow(
            commandId: commandEnvelope.CommandId,
            timestamp: commandEnvelope.Timestamp,
            scheduledSendTime: commandEnvelope.ScheduledSendTime,
            commandType: commandEnvelope.Command.GetType().GetFriendlyTypeName(),
            userId: commandEnvelope.CallContext.UserId,
            recipientModule: commandEnvelope.RecipientModule,
            partitionKey: commandEnvelope.PartitionKey ?? ThrowPartitionKeyIsNotSet(),
            payload: payload);
    }

    /// <summary>
    /// This returns string only so it fits the ?? expression. It always throws, so a row is never
    /// built with a null partition key.
    /// </summary>
    private static string ThrowPartitionKeyIsNotSet()
    {
        throw new InvalidOperationException("Property PartitionKey in CommandEnvelope is not set.");
    }
}
