/*
 * Holds the unbounded channel where failed in-memory command tasks wait until the retry dispatcher
 * picks them up.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands.Channels;
using System.Threading.Channels;
public sealed class RetryInMemoryCommandChannel
{
    public Channel<InMemoryCommandTask> Channel { get; } = System.Threading.Channels.Channel.CreateUnbounded<InMemoryCommandTask>();
}
