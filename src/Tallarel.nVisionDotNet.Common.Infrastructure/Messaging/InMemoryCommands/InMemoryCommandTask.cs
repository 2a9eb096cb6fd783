/*
 * Unit of work on the in-memory channels: an envelope whose command must implement
 * IAsyncInMemoryCommand, plus a retry time that the exception handler sets and the retry processor
 * reads and clears. A null envelope or other command type is rejected.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public class InMemoryCommandTask
{
    public CommandEnvelope CommandEnvelope { get; }
    public Guid CommandId => CommandEnvelope.CommandId;
    public DateTimeOffset? RetryScheduledTime { get; set; }

    public InMemoryCommandTask(CommandEnvelope commandEnvelope)
    {
        ArgumentNullException.ThrowIfNull(commandEnvelope, nameof(commandEnvelope));
        if (commandEnvelope.Command is not IAsyncInMemoryCommand)
        {
            throw new ArgumentException("Command must implement IAsyncInMemoryCommand", nameof(commandEnvelope));
        }
        CommandEnvelope = commandEnvelope;
    }
}
