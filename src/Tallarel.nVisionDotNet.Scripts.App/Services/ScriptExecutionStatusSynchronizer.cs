/*
 * Brings stale script execution results up to date by copying the final state from each
 * execution's linked log row. SynchronizeStaleExecutionsAsync loads the stale executions together
 * with their logs and updates each one in memory through SynchronizeExecution. It then commits
 * everything with one SaveChangesAsync on the unit of work registered under the "Scripts" key. A
 * failing query ends the run with a warning and nothing saved, while a failure during the save is
 * not caught here.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Scripts.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Scripts.App.Services;

/// <summary>
/// Synchronizes script execution statuses from external source (NVision LogView) to local database.
/// </summary>
public class ScriptExecutionStatusSynchronizer : IScriptExecutionStatusSynchronizer
{
    private readonly IScriptExecutionResultRepository _repository;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ILogger<ScriptExecutionStatusSynchronizer> _logger;

    public ScriptExecutionStatusSynchronizer(
        IScriptExecutionResultRepository repository,
        [FromKeyedServices("Scripts")] IUnitOfWork unitOfWork,
        ILogger<ScriptExecutionStatusSynchronizer> logger)
    {
        _repository = repository;
        _unitOfWork = unitOfWork;
        _logger = logger;
    }

    public async Task SynchronizeStaleExecutionsAsync(CancellationToken cancellationToken)
    {
        List<ScriptExecutionResult> staleExecutions;
        try
        {
            // Any exception from this query is logged and ends the run, so a missing log view does
            // not stop the caller.
            staleExecutions = await _repository.GetStaleExecutionsWithNVisionLogsAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to query stale script executions. The NVision log view may not exist yet. Skipping synchronization.");
            return;
        }

        if (staleExecutions.Count == 0)
        {
            _logger.LogInformation("No stale script executions found during startup synchronization.");
            return;
        }

        _logger.LogInformation("Found {Count} stale script execution(s) to synchronize.", staleExecutions.Count);

        // Each execution is updated only in memory, and all changes reach the database together in
        // the single save below.
        foreach (ScriptExecutionResult execution in staleExecutions)
        {
            SynchronizeExecution(execution);
        }

        await _unitOfWork.SaveChangesAsync(cancellationToken);

        _logger.LogInformation("Stale script execution status synchronization completed.");
    }

    private void SynchronizeExecution(ScriptExecutionResult execution)
    {
        // Without a log id there is nothing to copy, so the execution is marked as failed to
        // start.
        if (!execution.NVisionLogId.HasValue)
        {
            _logger.LogWarning(
                "Execution {ExecutionId} has no NVisionLogId - marking as failed (service restart before execution started).",
                execution.Id);
            execution.MarkAsFailedToStart("Service restarted before execution started.");
            return;
        }

        // An execution with a log id but no loaded log row is left unchanged. It stays stale and
        // is handled again by a later run if the repository still returns it.
        if (execution.NVisionLog == null)
        {
            _logger.LogWarning(
                "Execution {ExecutionId} has NVisionLogId but no NVisionLog data - skipping.",
                execution.Id);
            return;
        }

        // The mapped status may be null. SaveResult still receives it along with the completion
        // time, and only a non-null status is logged.
        ScriptResultExecutionStatus? finalStatus = execution.NVisionLog.ToScriptResultExecutionStatus();
        DateTime? completedAt = execution.NVisionLog.CompletedAt;
        execution.SaveResult(finalStatus, completedAt);

        if (finalStatus.HasValue)
        {
            _logger.LogInformation(
                "Execution {ExecutionId} synchronized to status {Status}.",
                execution.Id,
                execution.Status);
        }
    }
}
