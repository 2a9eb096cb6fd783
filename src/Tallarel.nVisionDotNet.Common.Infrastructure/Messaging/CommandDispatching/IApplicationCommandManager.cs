namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

/// <summary>
/// Feeds commands read from the database to module managers and is told when each finishes so the
/// next can be fetched.
/// </summary>
public interface IApplicationCommandManager
{
    /// <summary>
    /// Hook for application command manager to be able to perform needed initialization tasks before starting command dispatching. Reads commands
    /// from the database and queues them into <c>Channel&lt;CommandTask&gt;</c>.
    /// </summary>
    /// <param name="stoppingToken"></param>
    Task StartAsync(CancellationToken stoppingToken = default);

    /// <summary>
    /// Hook for application command manager to be able to perform needed cleanup tasks before the application is stopping. At the moment it makes sure
    /// the channel is closed to avoid interruptions. If the method finishes before the underlying reader task shuts down, the graceful shutdown should still work.
    /// </summary>
    Task StopAsync();

    /// <summary>
    /// Notifies other modules about new commands added to the outbox, so they can fetch them.
    /// </summary>
    /// <param name="moduleCommandManager"></param>
    public void NotifyNewCommands(IModuleCommandManager moduleCommandManager);

    /// <summary>
    /// Called by module command managers when processing finishes and the next command may be fetched.
    /// </summary>
    public void NotifyCommandTaskProcessingCompleted(CommandTask commandTask);

    /// <summary>
    /// Reads commands from the database and returns them to the caller.
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    IAsyncEnumerable<CommandTask> GetCommandsAsync(CancellationToken cancellationToken = default);
}
