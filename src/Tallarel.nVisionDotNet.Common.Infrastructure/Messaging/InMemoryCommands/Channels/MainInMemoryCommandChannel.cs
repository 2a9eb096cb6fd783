/*
 * Holds the unbounded channel that feeds new and re-enqueued in-memory command tasks to the
 * dispatcher.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands.Channels;
using System.Threading.Channels;
public sealed class MainInMemoryCommandChannel
{
    public Channel<InMemoryCommandTask> Channel { get; } = System.Threading.Channels.Channel.CreateUnbounded<InMemoryCommandTask>();
}
