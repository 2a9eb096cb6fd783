/*
 * Holds a failed task until its scheduled retry time and then writes it back to the main channel
 * for another attempt.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands.Channels;
using Microsoft.Extensions.Logging;
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public class InMemoryCommandRetryProcessor : IInMemoryCommandRetryProcessor
{
    private readonly MainInMemoryCommandChannel _mainChannel;
    private readonly ILogger<InMemoryCommandRetryProcessor> _logger;
    private readonly TimeSpan _minimumDelay = TimeSpan.FromMilliseconds(100);

    public InMemoryCommandRetryProcessor(
        MainInMemoryCommandChannel mainChannel,
        ILogger<InMemoryCommandRetryProcessor> logger)
    {
        _mainChannel = mainChannel;
        _logger = logger;
    }

    public async Task ProcessRetryAsync(InMemoryCommandTask commandTask, CancellationToken cancellationToken)
    {
        try
        {
            var retryTime = DateTimeOffset.UtcNow;
            // There are three cases. A future time waits out the remaining span: scheduled 1 s
            // after failure and read 200 ms later, it waits about 800 ms. A time already past
            // re-enqueues at once. No time waits the 100 ms minimum.
            if (commandTask.RetryScheduledTime is { } scheduledTime && scheduledTime > retryTime)
            {
                await Task.Delay(scheduledTime - retryTime, cancellationToken);
            }
            else if (commandTask.RetryScheduledTime is null)
            {
                await Task.Delay(_minimumDelay, cancellationToken);
            }

            // Cleared so that a later failure gets a fresh time from the exception handler.
            commandTask.RetryScheduledTime = null;
            await _mainChannel.Channel.Writer.WriteAsync(commandTask, cancellationToken);
            _logger.LogDebug("Re-enqueued command {CommandId} for processing.", commandTask.CommandId);
        }
        catch (OperationCanceledException)
        {
            // A cancelled wait or write drops the task without re-enqueueing it.
            _logger.LogWarning("Retry operation cancelled for command {CommandId}.", commandTask.CommandId);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to retry command {CommandId}.", commandTask.CommandId);
        }
    }
}
