/*
 * Hosts command dispatching as a background service. On start it validates the settings and runs
 * ExecuteAsync only when dispatching is enabled. ExecuteAsync resolves the application command
 * manager and the command processor from one async scope and starts the manager. It then streams
 * the manager's commands through Parallel.ForEachAsync with bounded parallelism, reporting
 * completion for each command. When the stream ends or is canceled, it stops the manager.
 */
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public class CommandDispatcherBackgroundService : BackgroundService
{
    private IServiceScopeFactory _serviceScopeFactory;
    private ILogger<CommandDispatcherBackgroundService> _logger;
    private readonly CommandDispatchingSettings _settings;

    public CommandDispatcherBackgroundService(
        IServiceScopeFactory serviceScopeFactory,
        ILogger<CommandDispatcherBackgroundService> logger,
        IOptions<CommandDispatchingSettings> settings)
    {
        _serviceScopeFactory = serviceScopeFactory;
        _logger = logger;
        _settings = settings.Value;
    }

    private DispatchingSettings DispatchingSettings => _settings.DispatchingSettings;

    public override Task StartAsync(CancellationToken cancellationToken)
    {
        // Validation runs before the enabled check, so invalid settings throw and stop host
        // startup even when dispatching is disabled.
        ValidateSettings();

        if (_settings.IsEnabled)
            return base.StartAsync(cancellationToken);

        _logger.LogInformation("Command dispatcher disabled.");

        return Task.CompletedTask;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _logger.LogInformation("Command dispatcher is starting...");

        // The scope lives for the whole of ExecuteAsync, so the manager and processor resolved
        // from it are disposed only after StopAsync below.
        await using var serviceScope = _serviceScopeFactory.CreateAsyncScope();

        var serviceProvider = serviceScope.ServiceProvider;

        var commandManager = serviceProvider.GetRequiredService<IApplicationCommandManager>();
        var commandProcessor = serviceProvider.GetRequiredService<ICommandProcessor>();

        await commandManager.StartAsync(stoppingToken);

        try
        {
            // MaxDegreeOfParallelism caps how many commands run at once. GetCommandsAsync keeps
            // waiting for new commands until the token is canceled, so this loop does not end when
            // no command is ready.
            await Parallel.ForEachAsync(
                commandManager.GetCommandsAsync(stoppingToken),
                new ParallelOptions
                {
                    MaxDegreeOfParallelism = DispatchingSettings.MaxDegreeOfParallelism,
                    CancellationToken = stoppingToken
                },
                async (commandTask, token) =>
                {
                    try
                    {
                        await commandTask.ProcessCommandAsync();
                        await commandProcessor.ProcessAsync(commandTask, token);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Unhandled exception while processing command {CommandId}.",
                            commandTask.CommandId);
                    }
                    finally
                    {
                        // This sits in finally so completion is reported after both success and a
                        // logged failure.
                        commandTask.NotifyProcessingCompleted();
                    }
                });
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation("Command dispatcher is shutting down.");
        }
        catch (Exception ex)
        {
            _logger.LogCritical(ex, "Unhandled exception in command dispatcher.");
        }

        // Both catch blocks swallow their exception, so the manager is stopped after a normal end
        // and after a failure alike.
        await commandManager.StopAsync();

        _logger.LogInformation("Command dispatcher has shut down.");
    }

    private void ValidateSettings()
    {
        using var scope = _serviceScopeFactory.CreateScope();

        var validator = scope.ServiceProvider.GetRequiredService<IValidator<CommandDispatchingSettings>>();

        var validationResult = validator.Validate(_settings);

        if (!validationResult.IsValid)
        {
            _logger.LogError("Invalid command dispatching settings: {Errors}", validationResult.Errors);

            throw new InvalidOperationException("Command dispatching settings are invalid.");
        }
    }
}
