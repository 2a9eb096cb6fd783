/*
 * Runs an in-memory command at once: it wraps the command in an envelope tied to the current call
 * context and publishes it as a single task, skipping the pending queue that CommandScheduler
 * feeds.
 */
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

internal class InMemoryCommandScheduler : IInMemoryCommandScheduler
{
    private readonly CallContext _callContext;
    private readonly IInMemoryCommandPublisher _inMemoryCommandPublisher;

    public InMemoryCommandScheduler(CallContext callContext, IInMemoryCommandPublisher inMemoryCommandPublisher)
    {
        _callContext = callContext;
        _inMemoryCommandPublisher = inMemoryCommandPublisher;
    }

    public async Task RunAsync(IAsyncInMemoryCommand command)
    {
        // Send time, recipient module and partition key are all null, which satisfies the rule
        // PendingMessageAppender applies to in-memory commands.
        var commandEnvelope = CommandEnvelope.Create(Guid.NewGuid(), command, _callContext, null, null, null);
        
        await _inMemoryCommandPublisher.PublishAsync([new InMemoryCommandTask(commandEnvelope)]);
    }
}
