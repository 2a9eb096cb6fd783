/*
 * Routes each command envelope into the pending-message queue. In-memory commands are wrapped as
 * tasks and may carry no schedule or partition key. Every other command has its partition key
 * resolved and written back onto the envelope, then is mapped to a row and queued. Nothing is sent
 * here; PendingMessageManager drains the queue later.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

internal class PendingMessageAppender : IPendingMessageAppender
{
    private readonly IPartitionKeyGenerator _partitionKeyGenerator;
    private readonly ICommandRowMapper _commandRowMapper;
    private readonly IPendingMessageQueue _pendingMessageQueue;

    public PendingMessageAppender(IPartitionKeyGenerator partitionKeyGenerator, ICommandRowMapper commandRowMapper,
        IPendingMessageQueue pendingMessageQueue)
    {
        _partitionKeyGenerator = partitionKeyGenerator;
        _commandRowMapper = commandRowMapper;
        _pendingMessageQueue = pendingMessageQueue;
    }

    public void AppendCommand(CommandEnvelope commandEnvelope)
    {
        if (commandEnvelope.Command is IAsyncInMemoryCommand)
        {
            AppendInMemoryCommand(commandEnvelope);
        }
        else
        {
            AppendCommandRow(commandEnvelope);
        }
    }

    private void AppendInMemoryCommand(CommandEnvelope commandEnvelope)
    {
        // RecipientModule is not checked, so only a send time or a partition key makes an
        // in-memory command fail.
        if (commandEnvelope.ScheduledSendTime != null || commandEnvelope.PartitionKey != null)
        {
            throw new NotSupportedException(
                $"InMemory commands cannot be scheduled or partitioned. Please use a different command type.");
        }

        var commandTask = new InMemoryCommandTask(commandEnvelope);
        
        _pendingMessageQueue.AppendInMemoryCommand(commandTask);
    }

    private void AppendCommandRow(CommandEnvelope commandEnvelope)
    {
        // The envelope's own key is passed as the override, so a caller-supplied key still goes
        // through the generator's AllowOverride check. The envelope is mutated so the row mapper
        // sees the final key.
        commandEnvelope.PartitionKey = _partitionKeyGenerator.GetPartitionKey(
            commandEnvelope.Command, commandEnvelope.CallContext, commandEnvelope.PartitionKey);

        var commandRow = _commandRowMapper.MapToCommandRow(commandEnvelope);

        _pendingMessageQueue.AppendCommand(commandRow);
    }
}
