/*
 * Hosted service that reads failed tasks from the retry channel and passes each to the retry
 * processor. The retry processor waits until the task's retry time and then puts it back on the
 * main channel. Like the main dispatcher, it is skipped when dispatching is disabled and ends when
 * the host's stopping token fires.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands.Channels;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Threading.Channels;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public class InMemoryCommandRetryDispatcherBackgroundService : BackgroundService
{
    private readonly RetryInMemoryCommandChannel _retryChannel;
    private readonly IInMemoryCommandRetryProcessor _retryProcessor;
    private readonly ILogger<InMemoryCommandRetryDispatcherBackgroundService> _logger;
    private readonly InMemoryCommandDispatchingSettings _settings;

    public InMemoryCommandRetryDispatcherBackgroundService(
       RetryInMemoryCommandChannel retryChannel,
        IInMemoryCommandRetryProcessor retryProcessor,
        ILogger<InMemoryCommandRetryDispatcherBackgroundService> logger,
        IOptions<InMemoryCommandDispatchingSettings> settings)
    {
        _retryChannel = retryChannel;
        _retryProcessor = retryProcessor;
        _logger = logger;
        _settings = settings.Value;
    }

    public override Task StartAsync(CancellationToken cancellationToken)
    {
        // This is the same IsEnabled switch used by the main dispatcher, so both services start or
        // neither does.
        if (!_settings.IsEnabled)
        {
            _logger.LogInformation("In-memory command retry dispatcher disabled.");
            return Task.CompletedTask;
        }
        return base.StartAsync(cancellationToken);
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _logger.LogInformation("In-memory command retry dispatcher is starting...");

        try
        {
            // Because each body awaits the retry delay, MaxDegreeOfWaitingForRetryParallelism
            // bounds how many retries can wait at once; with the default 10, an eleventh failed
            // task is not read until one of the ten is re-enqueued, so its wait may outlast its
            // scheduled time.
            await Parallel.ForEachAsync(
                _retryChannel.Channel.Reader.ReadAllAsync(stoppingToken),
                new ParallelOptions
                {
                    MaxDegreeOfParallelism = _settings.MaxDegreeOfWaitingForRetryParallelism,
                    CancellationToken = stoppingToken
                },
                async (commandTask, token) =>
                {
                    // Catching here keeps one failing retry from ending the loop for all the
                    // others.
                    try
                    {
                        await _retryProcessor.ProcessRetryAsync(commandTask, token);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(
                            ex,
                            "Unhandled exception while retry command {CommandId}.",
                            commandTask.CommandId);
                    }
                });
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation("In-memory command retry dispatcher is shutting down.");
        }
        catch (Exception ex)
        {
            _logger.LogCritical(ex, "Unhandled exception in In-memory command retry dispatcher.");
        }
    }
}
