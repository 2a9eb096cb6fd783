/*
 * Decides what happens to a command whose processing threw: it either queues the task on the retry
 * channel with a delay or only logs the failure. The processor calls it with the attempt number it
 * derived from the envelope's retry count.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands.Channels;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public class InMemoryCommandExceptionHandler : IInMemoryCommandExceptionHandler
{
    private readonly RetryInMemoryCommandChannel _retryChannel;
    private readonly ILogger<InMemoryCommandProcessor> _logger;
    private readonly InMemoryCommandDispatchingSettings _settings;

    public InMemoryCommandExceptionHandler(
        RetryInMemoryCommandChannel retryChannel,
        ILogger<InMemoryCommandProcessor> logger,
        IOptions<InMemoryCommandDispatchingSettings> options)
    {
        _retryChannel = retryChannel;
        _logger = logger;
        _settings = options.Value;
    }

    public async Task HandleAsync(Exception ex, InMemoryCommandTask commandTask, int attempt)
    {
        // Retries only while the attempt is within MaxRetryCount and IsTransient classes the
        // exception as transient; with the default 3, failures on attempts 1 to 3 are retried and
        // attempt 4 is the last.
        if (attempt <= _settings.MaxRetryCount && ex.IsTransient())
        {
            _logger.LogError(
                ex,
                "Processing of command {CommandId} failed on attempt {Attempt}. Retrying...",
                commandTask.CommandId,
                attempt);

            await RetryCommandAsync(commandTask);
        }
        else
        {
            _logger.LogError(
                ex,
                "Processing of command {CommandId} failed on attempt {Attempt}.",
                commandTask.CommandId,
                attempt);
        }
    }

    private async Task RetryCommandAsync(InMemoryCommandTask commandTask)
    {
        try
        {
            // Raising the count in place makes the next ProcessAsync see the next attempt number,
            // and the scheduled time tells the retry processor how long to wait.
            commandTask.CommandEnvelope.CommandRetryNumber++;
            commandTask.RetryScheduledTime = DateTimeOffset.UtcNow.Add(_settings.RetryDelay);
            await _retryChannel.Channel.Writer.WriteAsync(commandTask);
        }
        catch (Exception retryEx)
        {
            _logger.LogError(retryEx, "Failed to schedule retry for command {CommandId}.", commandTask.CommandId);
        }
    }
}
