/*
 * Wraps a command in an envelope and hands it to the pending-message appender instead of sending
 * it, so dispatch waits until the pending queue is flushed elsewhere; the returned task is already
 * complete.
 */
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using MassTransit;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

internal class CommandScheduler : ICommandScheduler
{
    private readonly IPendingMessageAppender _pendingMessageAppender;
    private readonly CallContext _callContext;

    public CommandScheduler(IPendingMessageAppender pendingMessageAppender, CallContext callContext)
    {
        _pendingMessageAppender = pendingMessageAppender;
        _callContext = callContext;
    }

    public Task ScheduleAsync(IAsyncCommand command, DateTime? scheduledSendTime = null, string? recipientModule = null,
        string? partitionKey = null)
    {
        // NextGuid gives a MassTransit sequential id, and the call context is captured into the
        // envelope here, at scheduling time.
        var commandEnvelope = CommandEnvelope.Create(NewId.NextGuid(), command, _callContext, scheduledSendTime,
            recipientModule, partitionKey);
        
        _pendingMessageAppender.AppendCommand(commandEnvelope);
        
        return Task.CompletedTask;
    }
}
