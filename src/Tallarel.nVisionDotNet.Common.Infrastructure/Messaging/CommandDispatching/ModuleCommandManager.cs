/*
 * Reserves pending commands from a PostgreSQL outbox table owned by TDbContext, buffers them in an
 * in-memory partitioned queue, and writes each command's outcome back to its row. StartAsync
 * launches three loops: one pulls rows when woken by a trigger or when an interval elapses, one
 * keeps extending the reservations of rows this instance holds, and one re-enqueues expired
 * reservations that this instance does not hold. Callers take tasks through TryDequeueCommand,
 * which moves them into the in-progress dictionary and may request another pull. Outcome calls
 * then update the rows through a one-permit semaphore and a fresh scope. A shared _skipPullUntil
 * timestamp spaces out the pulls that notifications request.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching.Exceptions;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using Npgsql;

using NpgsqlTypes;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

/// <summary>
/// Only runs when TDbContext maps CommandRow. Its CommandRow instances outlive any one scope and
/// are re-attached to a new context for every update.
/// </summary>
public class ModuleCommandManager<TDbContext>
    : IModuleCommandManager, IDisposable
    where TDbContext : DbContext
{
    /// <summary>
    /// Held while a task moves from the queue into the in-progress dictionary, and while both are
    /// read together, so a combined read sees a moving task in one of them.
    /// </summary>
    private readonly object _commandTasksLock = new();
    /// <summary>
    /// Created with one permit, so the pull loop's first wait after the startup delay returns as
    /// triggered and pulls at once. TriggerPull releases it to wake the loop early.
    /// </summary>
    private readonly SemaphoreSlim _triggerPull = new(1);
    /// <summary>
    /// Single permit that makes reservation renewal, shutdown re-enqueueing and task outcome
    /// updates write to the database one at a time.
    /// </summary>
    private readonly SemaphoreSlim _updateCommandsSemaphore = new(1, 1);

    /// <summary>
    /// Holds tasks whose rows are reserved but that no caller has dequeued yet.
    /// </summary>
    private readonly CommandTaskDispatchQueue _commandTaskDispatchQueue = new();
    /// <summary>
    /// Keyed by task Id. Holds tasks that have been dequeued but not yet reported through
    /// NotifyProcessingCompleted.
    /// </summary>
    private readonly ConcurrentDictionary<int, CommandTask> _inProgressCommandTasks = new();

    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly ILogger<ModuleCommandManager<TDbContext>> _logger;
    private readonly CommandDispatchingSettings _settings;

    /// <summary>
    /// False when the model lacks CommandRow, in which case StartAsync does nothing.
    /// </summary>
    private readonly bool _canStart;
    private readonly string _pullCommandsSql;

    /// <summary>
    /// Pull backoff deadline. DateTime.MinValue means no backoff is active.
    /// </summary>
    private DateTime _skipPullUntil = DateTime.MinValue;

    /// <summary>
    /// Assigned by StartAsync and cleared by StopAsync. It receives new-command and completion
    /// notifications.
    /// </summary>
    private IApplicationCommandManager? _applicationCommandManager;
    private CancellationTokenSource? _cancellationTokenSource;
    private Task? _backgroundPullLoopTask;
    private Task? _backgroundUpdateReservationsLoopTask;
    private Task? _backgroundReenqueueStaleCommandsLoopTask;

    public ModuleCommandManager(IServiceScopeFactory serviceScopeFactory, ILogger<ModuleCommandManager<TDbContext>> logger, IOptions<CommandDispatchingSettings> settings)
    {
        _serviceScopeFactory = serviceScopeFactory;
        _logger = logger;
        _settings = settings.Value;

        // Temporary scope used only to inspect the model. The constructor throws
        // InvalidOperationException from PreparePullCommandsSql when no default schema is
        // configured, even if CommandRow is unmapped.
        using var serviceScope = _serviceScopeFactory.CreateScope();
        var dbContext = serviceScope.ServiceProvider.GetRequiredService<TDbContext>();
        _canStart = dbContext.Model.FindEntityType(typeof(CommandRow)) != null;
        _pullCommandsSql = PreparePullCommandsSql(dbContext);
    }

    private async Task BackgroundPullLoopAsync()
    {
        using var _ = _logger.BeginScope(nameof(BackgroundPullLoopAsync));
        _logger.LogInformation("{ModuleCommandManager} started. Background pull loop is running.", GetModuleCommandManagerName());
        var cancellationToken = _cancellationTokenSource!.Token;

        var pullInterval = CommandManagerSettings.PullInterval;
        await Task.Delay(CommandManagerSettings.StartupPullDelay, cancellationToken);
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                // Wait for a trigger or interval elapse
                var triggered = await _triggerPull.WaitAsync(pullInterval, cancellationToken);

                // Check if the pull threshold reached
                // Skip pulling only for intervals
                if (!triggered && IsPullThresholdReached())
                {
                    // Only an interval timeout is skipped here. For example, with PullThreshold
                    // 100 and 120 tasks buffered, an elapsed interval loops back to waiting, while
                    // an explicit trigger still pulls.
                    continue;
                }

                await PullCommandsAsync(cancellationToken);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
            }
            catch (Exception ex)
            {
                // The loop carries on after logging, and the next iteration waits on the trigger
                // or interval again.
                _logger.LogError(ex, "An unexpected error occurred during command pull execution.");
            }
        }
        _logger.LogInformation("{ModuleCommandManager} stopped. Background pull loop has ended.", GetModuleCommandManagerName());
    }

    private async Task PullCommandsAsync(CancellationToken cancellationToken)
    {
        // Stops pulling once the buffer reaches MaxBufferSize. Dequeues and later triggers let
        // pulling resume.
        if (IsBufferFull())
        {
            _logger.LogDebug("Command queue is full, skipping pull operation.");
            return;
        }
        // The backoff is set before querying, so notifications that arrive during and just after
        // this pull do not immediately trigger another one.
        SetSkipPullUntil();

        // Create a new scope for database operations
        await using var serviceScope = _serviceScopeFactory.CreateAsyncScope();

        // The same scope is passed to EnqueueCommands, so rows marked failed there belong to this
        // context and are saved by it.
        var commandRows = await GetCommandRows(serviceScope.ServiceProvider, cancellationToken);
        if (commandRows.Count != 0)
        {
            await EnqueueCommands(serviceScope.ServiceProvider, commandRows);
            _logger.LogDebug("Fetched {Count} commands from the database.", commandRows.Count);
        }
    }

    private async Task<List<CommandRow>> GetCommandRows(IServiceProvider serviceProvider, CancellationToken cancellationToken)
    {
        var dbContext = serviceProvider.GetRequiredService<TDbContext>();

        var now = DateTime.UtcNow;
        // Each buffered partition gets its remaining capacity. For example, with PerPartitionLimit
        // 10 and 7 tasks buffered for "A", the limit sent is 3. Partitions absent from the queue
        // fall back to PerPartitionLimit inside the SQL.
        var partitionLimits = _commandTaskDispatchQueue.CountPerPartitionKey()
            .Select(pair => new PartitionLimit(
                PartitionKey: pair.Key,
                Limit: CommandManagerSettings.PerPartitionLimit - pair.Value))
            .ToArray();
        // The names must match the @ placeholders in _pullCommandsSql. The same "now" is both the
        // schedule cutoff and ReservedAt.
        var sqlParameters = new object[]
        {
            new NpgsqlParameter("scheduledSendTimeTo", now),
            new NpgsqlParameter("partitionLimits", JsonSerializer.Serialize(partitionLimits)) { NpgsqlDbType = NpgsqlDbType.Json },
            new NpgsqlParameter("reservedAt", now),
            new NpgsqlParameter("reservedUntil", now + CommandManagerSettings.CommandReservationTime),
        };

        // The UPDATE ... RETURNING statement reserves rows and returns them in one round trip.
        // Under default tracking, the returned rows are tracked, which lets EnqueueCommands save
        // FailCommand changes.
        return await dbContext.Set<CommandRow>()
            .FromSqlRaw(_pullCommandsSql, sqlParameters)
            .ToListAsync(cancellationToken);
    }

    private async Task EnqueueCommands(IServiceProvider serviceProvider, List<CommandRow> commandRows)
    {
        // ToList runs the iterator fully, so every undeserializable row is already marked failed
        // before the counts are compared.
        var commandTasks = CreateCommandTasks().ToList();
        // A shorter task list means some rows failed deserialization, and their FailCommand
        // changes must be persisted.
        if (commandTasks.Count != commandRows.Count)
        {
            await serviceProvider.GetRequiredService<TDbContext>().SaveChangesAsync(); // Some commands were failed so we need to save the changes
        }

        _commandTaskDispatchQueue.Enqueue(commandTasks);
        // A full batch (for example 50 rows with PullBatchSize 50) suggests more rows are waiting,
        // so the backoff is cleared to let the next trigger pull straight away.
        if (commandRows.Count == CommandManagerSettings.PullBatchSize)
        {
            ResetSkipPullUntil();
        }
        _applicationCommandManager!.NotifyNewCommands(this);

        // Lazy local iterator. Failed rows are logged, marked failed and left out of the queue
        // rather than stopping the batch.
        IEnumerable<CommandTask> CreateCommandTasks()
        {
            var jsonMessageSerializer = serviceProvider.GetRequiredService<IJsonMessageSerializer>();
            foreach (var commandRow in commandRows)
            {
                CommandEnvelope commandEnvelope;
                try
                {
                    commandEnvelope = jsonMessageSerializer.DeserializeCommand(commandRow.Payload);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Failed to deserialize command payload for CommandRow with Id {CommandRowId}", commandRow.Id);
                    commandRow.FailCommand(DateTime.UtcNow, $"Failed to deserialize command payload for CommandRow with Id '{commandRow.Id}'. Exception: '{ex.Message}'");
                    continue;
                }

                yield return new CommandTask(commandRow, commandEnvelope, this);
            }
        }
    }

    private string PreparePullCommandsSql(TDbContext dbContext)
    {
        // The schema is inlined into the SQL text, so it must come from the model's default
        // schema.
        var schema = dbContext.Model.GetDefaultSchema() ?? throw new InvalidOperationException("The database schema is not configured.");
        var tableName = "CommandOutbox";

        // The status values are inlined as integers, so the SQL stays in step with the
        // MessageStatus enum.
        var pendingStatus = (int)MessageStatus.Enqueued;
        var reservedStatus = (int)MessageStatus.Reserved;
        var perPartitionLimit = CommandManagerSettings.PerPartitionLimit;
        var pullBatchSize = CommandManagerSettings.PullBatchSize;

        // The first CTE numbers each partition's due Enqueued rows, oldest first. The second
        // expands the JSON limits. The third keeps the first N per partition, using
        // PerPartitionLimit when the partition has nothing buffered, then caps the result at
        // PullBatchSize overall and locks those rows. For example, with "A" limited to 3 and five
        // due rows, only the oldest three are reserved.
        return $$"""
        WITH commands AS (
            SELECT      *,
                        ROW_NUMBER() OVER (PARTITION BY "PartitionKey" ORDER BY "Timestamp", "Id") AS "RowNumber"
            FROM        {{schema}}."{{tableName}}"
            WHERE       "CommandStatus" = {{pendingStatus}}
            AND         ("ScheduledSendTime" IS NULL OR "ScheduledSendTime" <= @scheduledSendTimeTo)
        ),
        limits AS (
            SELECT      l->>'PartitionKey' AS "PartitionKey", (l->>'Limit')::int AS "PartitionLimit"
            FROM        json_array_elements(@partitionLimits) AS l
        ),
        commandsWithLimit AS (
            SELECT      c."Id"
            FROM        commands AS c
            LEFT JOIN   limits AS l ON l."PartitionKey" = c."PartitionKey"
            WHERE       c."RowNumber" <= coalesce(l."PartitionLimit", {{perPartitionLimit}})
            ORDER BY    c."Timestamp", c."Id"
            LIMIT       {{pullBatchSize}}
            FOR UPDATE
        )
        UPDATE      {{schema}}."{{tableName}}"
        SET         "CommandStatus" = {{reservedStatus}},
                    "ReservedAt" = @reservedAt,
                    "ReservedUntil" = @reservedUntil
        FROM        commandsWithLimit AS c
        WHERE       {{schema}}."{{tableName}}"."Id" = c."Id"
        RETURNING   {{schema}}."{{tableName}}".*;
        """;
    }

    /// <summary>
    /// Runs a pass immediately, then once every interval. After an error it still waits, so
    /// failures do not repeat in a tight loop.
    /// </summary>
    private async Task BackgroundReenqueueStaleCommandsLoopAsync()
    {
        using var _ = _logger.BeginScope(nameof(BackgroundReenqueueStaleCommandsLoopAsync));
        _logger.LogInformation("{ModuleCommandManager} started. Background reenqueue stale commands loop is running.", GetModuleCommandManagerName());
        var cancellationToken = _cancellationTokenSource!.Token;

        var reenqueueStaleCommandsInterval = CommandManagerSettings.ReenqueueStaleCommandsInterval;
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                await ReenqueueStaleCommandsAsync(cancellationToken);
                await Task.Delay(reenqueueStaleCommandsInterval, cancellationToken);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An unexpected error occurred during reenqueue stale commands execution.");
                await Task.Delay(reenqueueStaleCommandsInterval, cancellationToken);
            }
        }
        _logger.LogInformation("{ModuleCommandManager} stopped. Background reenqueue stale commands loop has ended.", GetModuleCommandManagerName());
    }

    private async Task ReenqueueStaleCommandsAsync(CancellationToken cancellationToken)
    {
        await using var serviceScope = _serviceScopeFactory.CreateAsyncScope();
        var dbContext = serviceScope.ServiceProvider.GetRequiredService<TDbContext>();

        // Ids of every task this instance holds. A null value means nothing is held, which the
        // predicate treats as excluding nothing.
        var allCommandTaskIds = GetAllCommandTasks()?.Select(x => x.Id);
        var staleMessageStatuses = new[] { MessageStatus.Reserved, MessageStatus.Processing };
        var utcNow = DateTime.UtcNow;
        // Picks Reserved or Processing rows whose reservation has expired and that this instance
        // does not hold. Up to 1000 are taken per pass, earliest expiry first.
        var orphanStaleCommands = await dbContext.Set<CommandRow>()
            .Where(x => (allCommandTaskIds == null || !allCommandTaskIds.Contains(x.Id)) && staleMessageStatuses.Contains(x.CommandStatus) && x.ReservedUntil < utcNow)
            .OrderBy(x => x.ReservedUntil)
            .Take(1_000)
            .ToListAsync(cancellationToken);

        if (orphanStaleCommands.Count != 0)
        {
            foreach (var commandRow in orphanStaleCommands)
            {
                // The rows are tracked by this context, so one SaveChangesAsync persists every
                // re-enqueue.
                commandRow.ReenqueueCommand();
            }

            await dbContext.SaveChangesAsync(cancellationToken);
        }
    }

    /// <summary>
    /// After cancellation, this loop also hands buffered rows back to the table.
    /// </summary>
    private async Task BackgroundUpdateReservationsLoopAsync()
    {
        using var _ = _logger.BeginScope(nameof(BackgroundUpdateReservationsLoopAsync));
        _logger.LogInformation("{ModuleCommandManager} started. Background update reservations loop is running.", GetModuleCommandManagerName());
        var cancellationToken = _cancellationTokenSource!.Token;

        // Renews at half the reservation time so expiry never lapses while held. For example, a 60
        // s reservation is renewed every 30 s.
        var updateReservationsInterval = CommandManagerSettings.CommandReservationTime / 2.0;

        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                await Task.Delay(updateReservationsInterval, cancellationToken);
                await UpdateReservationsAsync(cancellationToken);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An unexpected error occurred during update reservations execution.");
            }
        }

        try
        {
            // Waits up to half the graceful timeout for the pull loop to end, so no pull adds to
            // the queue after it is cleared. CancellationToken.None keeps the already-cancelled
            // token from aborting this wait.
            await Task.WhenAny(
                _backgroundPullLoopTask!,
                Task.Delay(CommandManagerSettings.GracefulShutdownTimeout / 2.0, CancellationToken.None));
            await ReenqueueReservedCommandsDueToShutdownAsync();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An unexpected error occurred while re-enqueuing reserved commands due to shutdown.");
        }

        _logger.LogInformation("{ModuleCommandManager} stopped. Background update reservations loop has ended.", GetModuleCommandManagerName());
    }

    private async Task UpdateReservationsAsync(CancellationToken cancellationToken)
    {
        var commandTasks = GetAllCommandTasks();
        if (commandTasks is null)
        {
            return;
        }

        // One expiry timestamp is applied to every held row in this pass.
        var reservedUntil = DateTime.UtcNow + CommandManagerSettings.CommandReservationTime;
        await UpdateCommandRowsAsync(commandTasks, row => row.UpdateReservationExpiry(reservedUntil), cancellationToken);
    }

    /// <summary>
    /// Covers only tasks still in the queue. Dequeued tasks are returned through
    /// CancelDueToShutdownAsync instead.
    /// </summary>
    private async Task ReenqueueReservedCommandsDueToShutdownAsync()
    {
        var reservedCommandTasks = _commandTaskDispatchQueue.GetReadOnlyList();
        if (reservedCommandTasks.Count == 0)
        {
            return;
        }

        await UpdateCommandRowsAsync(reservedCommandTasks, row => row.ReenqueueCommand());
        // The queue is cleared only after the save succeeds. If the save throws, the tasks remain
        // in the queue.
        _commandTaskDispatchQueue.Clear();
    }

    /// <summary>
    /// Attach starts each row as Unchanged, so SaveChangesAsync writes only what updateAction
    /// modified.
    /// </summary>
    private async Task UpdateCommandRowsAsync(IEnumerable<CommandTask> commandTasks, Action<CommandRow> updateAction, CancellationToken cancellationToken = default)
    {
        using var _ = await _updateCommandsSemaphore.WaitAsyncWithRelease(cancellationToken);
        await using var serviceScope = _serviceScopeFactory.CreateAsyncScope();

        var dbContext = serviceScope.ServiceProvider.GetRequiredService<TDbContext>();
        foreach (var commandTask in commandTasks)
        {
            dbContext.Attach(commandTask.CommandRow);
            updateAction(commandTask.CommandRow);
        }
        await dbContext.SaveChangesAsync(cancellationToken);
    }

    public async Task ProcessCommandAsync(CommandTask commandTask)
    {
        await UpdateCommandRowAsync(commandTask, row => row.ProcessCommand(DateTime.UtcNow));
    }

    public async Task CompleteAsync(CommandTask commandTask)
    {
        await UpdateCommandRowAsync(commandTask, row => row.CompleteCommand(DateTime.UtcNow));
    }

    /// <summary>
    /// The retry decision is made before updating. When it holds, the failed status and the new
    /// retry row are saved in one SaveChangesAsync.
    /// </summary>
    public async Task FailAsync(CommandTask commandTask, Exception exception)
    {
        var shouldRetry = ShouldRetry(commandTask, exception);
        await UpdateCommandRowAsync(commandTask, row => row.FailCommand(DateTime.UtcNow, exception.Message), shouldRetry);
    }

    /// <summary>
    /// Without an exception, ShouldRetry allows a retry whenever the retry count is below the
    /// maximum.
    /// </summary>
    public async Task TimeoutAsync(CommandTask commandTask)
    {
        var shouldRetry = ShouldRetry(commandTask);
        await UpdateCommandRowAsync(commandTask, row => row.FailCommand(DateTime.UtcNow, "Time out"), shouldRetry);
    }

    /// <summary>
    /// Puts the row back to Enqueued so a later pull can reserve it again.
    /// </summary>
    public async Task CancelDueToShutdownAsync(CommandTask commandTask)
    {
        await UpdateCommandRowAsync(commandTask, row => row.ReenqueueCommand());
    }

    /// <summary>
    /// Removing the task stops reservation renewal for it. A missing Id is only logged, and the
    /// application manager is notified either way.
    /// </summary>
    public void NotifyProcessingCompleted(CommandTask commandTask)
    {
        if (!_inProgressCommandTasks.TryRemove(commandTask.Id, out _))
        {
            _logger.LogWarning("Completed command task with Id '{Id}' was not found in in-progress tasks.", commandTask.Id);
        }

        _applicationCommandManager!.NotifyCommandTaskProcessingCompleted(commandTask);
    }

    /// <summary>
    /// Takes no cancellation token. Any failure is logged and rethrown wrapped in
    /// CommandTaskUpdateException.
    /// </summary>
    private async Task UpdateCommandRowAsync(CommandTask commandTask, Action<CommandRow> updateAction, bool shouldRetry = false)
    {
        using var _ = await _updateCommandsSemaphore.WaitAsyncWithRelease();
        await using var serviceScope = _serviceScopeFactory.CreateAsyncScope();
        var dbContext = serviceScope.ServiceProvider.GetRequiredService<TDbContext>();
        try
        {
            dbContext.Attach(commandTask.CommandRow);
            updateAction(commandTask.CommandRow);
            if (shouldRetry)
            {
                Retry(commandTask, serviceScope.ServiceProvider);
            }
            await dbContext.SaveChangesAsync();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error updating CommandRow for CommandId {CommandId}", commandTask.CommandId);
            throw new CommandTaskUpdateException($"Error updating CommandRow for CommandId {commandTask.CommandId}", ex);
        }
    }

    /// <summary>
    /// With MaxRetryCount 3, a CommandRetryNumber of 3 gives false. A value of 2 gives true for a
    /// timeout or a transient exception.
    /// </summary>
    private bool ShouldRetry(CommandTask commandTask, Exception? exception = null)
    {
        if (commandTask.CommandRetryNumber >= _settings.DispatchingSettings.MaxRetryCount)
        {
            return false;
        }
        return exception == null || exception.IsTransient();
    }

    /// <summary>
    /// Adds a fresh row scheduled RetryDelay from now. The pull SQL ignores it until
    /// ScheduledSendTime has passed.
    /// </summary>
    private void Retry(CommandTask commandTask, IServiceProvider serviceProvider)
    {
        var dbContext = serviceProvider.GetRequiredService<TDbContext>();
        var commandRowMapper = serviceProvider.GetRequiredService<ICommandRowMapper>();

        var scheduledSendTime = DateTime.UtcNow.Add(_settings.DispatchingSettings.RetryDelay);
        var commandEnvelope = commandTask.CommandEnvelope.CreateRetryEnvelope(scheduledSendTime);
        var commandRow = commandRowMapper.MapToCommandRow(commandEnvelope);
        commandRow.EnqueueCommand();
        dbContext.Add(commandRow);
    }

    private CommandManagerSettings CommandManagerSettings => _settings.CommandManagerSettings;
    public DispatchingSettings DispatchingSettings => _settings.DispatchingSettings;

    /// <summary>
    /// All four fields must be set. StopAsync nulls the tasks, which turns this false.
    /// </summary>
    [MemberNotNullWhen(true, nameof(_cancellationTokenSource), nameof(_backgroundPullLoopTask), nameof(_backgroundUpdateReservationsLoopTask), nameof(_backgroundReenqueueStaleCommandsLoopTask))]
    private bool IsRunning => _cancellationTokenSource != null
        && _backgroundPullLoopTask != null
        && _backgroundUpdateReservationsLoopTask != null
        && _backgroundReenqueueStaleCommandsLoopTask != null;

    /// <summary>
    /// The loops run via Task.Run with CancellationToken.None so they always start. The linked
    /// source lets either stoppingToken or StopAsync cancel them.
    /// </summary>
    public Task StartAsync(IApplicationCommandManager applicationCommandManager, CancellationToken stoppingToken = default)
    {
        if (!_canStart)
        {
            _logger.LogInformation("The database does not contain the required CommandRow entity. {ModuleCommandManager} will not start.", GetModuleCommandManagerName());
            return Task.CompletedTask;
        }

        if (IsRunning)
        {
            _logger.LogWarning("Background tasks are already running. StartAsync will not start new instances.");
            return Task.CompletedTask;
        }

        _applicationCommandManager = applicationCommandManager ?? throw new ArgumentNullException(nameof(applicationCommandManager));
        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);
        _backgroundPullLoopTask = Task.Run(BackgroundPullLoopAsync, CancellationToken.None);
        _backgroundUpdateReservationsLoopTask = Task.Run(BackgroundUpdateReservationsLoopAsync, CancellationToken.None);
        _backgroundReenqueueStaleCommandsLoopTask = Task.Run(BackgroundReenqueueStaleCommandsLoopAsync, CancellationToken.None);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Waits at most GracefulShutdownTimeout for the loops. The references are cleared even if
    /// waiting throws, so StartAsync can run again.
    /// </summary>
    public async Task StopAsync()
    {
        if (!IsRunning)
        {
            return;
        }

        try
        {
            await _cancellationTokenSource.CancelAsync();
            Task[] backgroundTasks = [_backgroundPullLoopTask, _backgroundUpdateReservationsLoopTask, _backgroundReenqueueStaleCommandsLoopTask];
            await Task.WhenAny(Task.WhenAll(backgroundTasks), Task.Delay(CommandManagerSettings.GracefulShutdownTimeout));
        }
        finally
        {
            _applicationCommandManager = null;
            _backgroundPullLoopTask = null;
            _backgroundUpdateReservationsLoopTask = null;
            _backgroundReenqueueStaleCommandsLoopTask = null;
        }
    }

    public bool TryDequeueCommand(IReadOnlyCollection<string> excludedPartitionKeys, [MaybeNullWhen(false)] out CommandTask commandTask)
    {
        if (TryDequeueCommandInternal(excludedPartitionKeys, out commandTask))
        {
            // Pull reset conditions:
            // 1. The partition queue is empty, we can reset the skipping of pulling due to exponential backoff.
            // 2. The pull threshold is not reached, we can try to trigger pull.
            if (!_commandTaskDispatchQueue.Any(commandTask.PartitionKey))
            {
                ResetSkipPullUntil();
            }
            if (!IsPullThresholdReached())
            {
                NotifyNoEligibleCommands();
            }
            return true;
        }

        // Nothing eligible to dequeue, so a pull is requested unless the backoff is active.
        NotifyNoEligibleCommands();
        return false;
    }

    /// <summary>
    /// Counts only buffered tasks, not in-progress ones.
    /// </summary>
    public bool HasAnyCommands()
    {
        return _commandTaskDispatchQueue.Count() > 0;
    }

    /// <summary>
    /// Pulls if at least one listed partition is below PullThreshold. An empty sequence makes All
    /// true, so no pull happens.
    /// </summary>
    public void NotifyNewCommands(IEnumerable<string> partitionKeys)
    {
        if (partitionKeys.All(IsPullThresholdReached))
        {
            return;
        }

        TriggerPull();
    }

    private void NotifyNoEligibleCommands()
    {
        // Skip pulling due to exponential backoff
        if (ShouldSkipPull())
        {
            return;
        }

        TriggerPull();
    }

    /// <summary>
    /// The backoff is set before releasing, so repeat notifications within BackoffPullDelay are
    /// dropped.
    /// </summary>
    private void TriggerPull()
    {
        SetSkipPullUntil();
        _triggerPull.ReleaseToOne();
    }

    private bool TryDequeueCommandInternal(IReadOnlyCollection<string> excludedPartitionKeys, [MaybeNullWhen(false)] out CommandTask commandTask)
    {
        lock (_commandTasksLock)
        {
            if (!_commandTaskDispatchQueue.TryDequeue(excludedPartitionKeys, out commandTask))
            {
                return false;
            }

            _inProgressCommandTasks.TryAdd(commandTask.Id, commandTask);
            return true;
        }
    }

    /// <summary>
    /// Returns null when both collections are empty. Callers treat null as "nothing held".
    /// </summary>
    private IEnumerable<CommandTask>? GetAllCommandTasks()
    {
        lock (_commandTasksLock)
        {
            var commandTasksInQueue = _commandTaskDispatchQueue.GetReadOnlyList();
            var inProgressCommandTasks = _inProgressCommandTasks.Values;

            return (commandTasksInQueue.Count, inProgressCommandTasks.Count) switch
            {
                (0, 0) => null,
                (_, 0) => commandTasksInQueue,
                (0, _) => inProgressCommandTasks,
                _ => commandTasksInQueue.Concat(inProgressCommandTasks),
            };
        }
    }

    private bool IsBufferFull()
    {
        return _commandTaskDispatchQueue.Count() >= CommandManagerSettings.MaxBufferSize;
    }

    /// <summary>
    /// Whole-queue check. It gates interval pulls and dequeue-driven triggers.
    /// </summary>
    private bool IsPullThresholdReached()
    {
        return _commandTaskDispatchQueue.Count() >= CommandManagerSettings.PullThreshold;
    }

    /// <summary>
    /// Per-partition check used by NotifyNewCommands.
    /// </summary>
    private bool IsPullThresholdReached(string partitionKey)
    {
        return _commandTaskDispatchQueue.Count(partitionKey) >= CommandManagerSettings.PullThreshold;
    }

    private bool ShouldSkipPull() => DateTime.UtcNow < _skipPullUntil;

    private void SetSkipPullUntil() => _skipPullUntil = DateTime.UtcNow + CommandManagerSettings.BackoffPullDelay;

    private void ResetSkipPullUntil() => _skipPullUntil = DateTime.MinValue;

    private static string GetModuleCommandManagerName()
    {
        return $"ModuleCommandManager<{typeof(TDbContext).GetFriendlyTypeName()}>";
    }

    /// <summary>
    /// Cancels the loops and disposes the pull trigger.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _cancellationTokenSource?.Cancel();
            _triggerPull.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Serialized with PascalCase names, which the SQL reads as l-&gt;&gt;'PartitionKey' and
    /// l-&gt;&gt;'Limit', so renaming these properties breaks the limits.
    /// </summary>
    private record PartitionLimit(string PartitionKey, int Limit);
}
