/*
 * Hosted service that drains the main in-memory command channel and hands each task to the command
 * processor, running several at once. Tasks arrive from the publisher and from the retry
 * processor, which writes them back into this same channel. It runs only when dispatching is
 * enabled and stops when the host's stopping token fires.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands.Channels;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Threading.Channels;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public class InMemoryCommandDispatcherBackgroundService : BackgroundService
{
    private readonly MainInMemoryCommandChannel _mainChannel;
    private readonly IInMemoryCommandProcessor _commandProcessor;
    private readonly ILogger<InMemoryCommandDispatcherBackgroundService> _logger;
    private readonly InMemoryCommandDispatchingSettings _settings;

    public InMemoryCommandDispatcherBackgroundService(
        MainInMemoryCommandChannel mainChannel,
        IInMemoryCommandProcessor commandProcessor,
        ILogger<InMemoryCommandDispatcherBackgroundService> logger,
        IOptions<InMemoryCommandDispatchingSettings> settings)
    {
        _mainChannel = mainChannel;
        _commandProcessor = commandProcessor;
        _logger = logger;
        _settings = settings.Value;
    }

    public override Task StartAsync(CancellationToken cancellationToken)
    {
        // When disabled, ExecuteAsync never starts, so nothing reads the main channel.
        if (!_settings.IsEnabled)
        {
            _logger.LogInformation("In-memory command dispatcher disabled.");
            return Task.CompletedTask;
        }
        return base.StartAsync(cancellationToken);
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _logger.LogInformation("In-memory command dispatcher is starting...");

        try
        {
            // ReadAllAsync yields tasks as they are written and keeps waiting on an empty channel,
            // so the loop lasts until cancellation; at most MaxDegreeOfParallelism bodies run
            // together, five by default.
            await Parallel.ForEachAsync(
                _mainChannel.Channel.Reader.ReadAllAsync(stoppingToken),
                new ParallelOptions
                {
                    MaxDegreeOfParallelism = _settings.MaxDegreeOfParallelism,
                    CancellationToken = stoppingToken
                },
                async (command, token) =>
                {
                    // Errors are caught per task because an exception escaping the body would end
                    // the whole ForEachAsync loop and stop all dispatching.
                    try
                    {
                        await _commandProcessor.ProcessAsync(command, token);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(
                            ex,
                            "Unhandled exception while processing command {CommandId}.",
                            command.CommandId);
                    }
                });
        }
        catch (OperationCanceledException)
        {
            // Cancellation of the stopping token surfaces here and counts as a normal shutdown.
            _logger.LogInformation("In-memory command dispatcher is shutting down.");
        }
        catch (Exception ex)
        {
            _logger.LogCritical(ex, "Unhandled exception in In-memory command dispatcher.");
        }
    }
}
