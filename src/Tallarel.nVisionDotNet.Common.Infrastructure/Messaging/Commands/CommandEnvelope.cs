/*
 * Wraps a command with what is needed to route and retry it: an id, creation time, optional send
 * time, call context, target module, partition key and retry count. Create builds new envelopes.
 * The internal constructor also serves JSON deserialization, and CreateRetryEnvelope derives a
 * follow-up copy.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

public class CommandEnvelope
{
    public Guid CommandId { get; private set; }
    public DateTime Timestamp { get; }
    public DateTime? ScheduledSendTime { get; }
    public IBaseCommand Command { get; }
    public CallContext CallContext { get; }
    public string RecipientModule { get; }
    public string? PartitionKey { get; internal set; }
    /// <summary>
    /// The internal setter lets code in this assembly raise the count in place on an existing
    /// envelope.
    /// </summary>
    public int CommandRetryNumber { get; internal set; }

    [JsonConstructor]
    internal CommandEnvelope(Guid commandId, DateTime timestamp, DateTime? scheduledSendTime, IBaseCommand command, CallContext callContext, string recipientModule, string? partitionKey, int commandRetryNumber = 0)
    {
        CommandId = commandId;
        Timestamp = timestamp;
        ScheduledSendTime = scheduledSendTime;
        Command = command;
        CallContext = callContext;
        RecipientModule = recipientModule;
        PartitionKey = partitionKey;
        CommandRetryNumber = commandRetryNumber;
    }

    public static CommandEnvelope Create(Guid commandId, IBaseCommand command, CallContext callContext, DateTime? scheduledSendTime = null, string? recipientModule = null, string? partitionKey = null)
    {
        if (commandId == Guid.Empty)
        {
            throw new ArgumentException("commandId cannot be empty");
        }
        // When no module is given, it is derived from the command itself through GetModuleName.
        recipientModule ??= command.GetModuleName();
        return new CommandEnvelope(commandId, DateTime.UtcNow, scheduledSendTime, command, callContext, recipientModule, partitionKey);
    }

    public CommandEnvelope CreateRetryEnvelope(DateTime? scheduledSendTime)
    {
        // Only the counter and send time change, and id, original timestamp and routing carry
        // over: an envelope at retry 2 yields one at 3, while the original stays at 2.
        var retryNumber = CommandRetryNumber + 1;
        return new CommandEnvelope(CommandId, Timestamp, scheduledSendTime, Command, CallContext, RecipientModule, PartitionKey, retryNumber);
    }
}
