/*
 * Writes a batch of pending in-memory command tasks onto the main channel, in collection order,
 * where the dispatcher picks them up.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands.Channels;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Threading.Channels;
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public class InMemoryCommandPublisher : IInMemoryCommandPublisher
{
    private readonly MainInMemoryCommandChannel _mainChannel;

    public InMemoryCommandPublisher(MainInMemoryCommandChannel mainChannel)
    {
        _mainChannel = mainChannel;
    }

    public async Task PublishAsync(IReadOnlyCollection<InMemoryCommandTask> pendingInMemoryCommandTasks, CancellationToken cancellationToken = default)
    {
        if (pendingInMemoryCommandTasks.Count == 0) return;

        foreach (var commandTask in pendingInMemoryCommandTasks)
        {
            // The channel is unbounded, so writes don't wait for room, and early tasks may start
            // processing before the rest of the batch is written.
            await _mainChannel.Channel.Writer.WriteAsync(commandTask, cancellationToken);
        }
    }
}
