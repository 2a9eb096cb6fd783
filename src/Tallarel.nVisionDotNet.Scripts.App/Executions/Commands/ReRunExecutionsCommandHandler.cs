/*
 * Re-runs a batch of finished script executions. It loads every requested execution, then rejects
 * the whole batch if any id is unknown or any execution is still pending or running. Only after
 * both checks pass does it mark each execution as re-run with one shared timestamp and schedule an
 * on-device execution command carrying the caller's session token. A missing or still-active
 * execution therefore leaves every execution in the batch unchanged.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Commands;

/// <summary>
///     Handler for re-running one or more finished script executions.
///     Validates that all executions are not running, then re-runs and dispatches each to nVision again.
/// </summary>
public sealed class ReRunExecutionsCommandHandler : ICommandHandler<ReRunExecutionsCommand>
{
    private readonly ICommandScheduler _commandScheduler;
    private readonly IScriptExecutionResultRepository _executionRepository;
    private readonly CallContext _callContext;

    public ReRunExecutionsCommandHandler(
        IScriptExecutionResultRepository executionRepository,
        ICommandScheduler commandScheduler,
        CallContext callContext)
    {
        _executionRepository = executionRepository;
        _commandScheduler = commandScheduler;
        _callContext = callContext;
    }

    /// <inheritdoc />
    public async Task Handle(ReRunExecutionsCommand request, CancellationToken cancellationToken)
    {
        // Load all executions up-front and validate none is running before making any changes.
        var executionResults = new List<ScriptExecutionResult>();
        // Ids arrive in request order; the validator has already rejected empty lists and
        // duplicates, so each id is fetched once.
        foreach (Guid executionId in request.Ids)
        {
            ScriptExecutionResult? executionResult =
                await _executionRepository.GetByIdAsync(executionId, cancellationToken);

            if (executionResult == null)
            {
                // A single unknown id aborts the whole batch before any status is checked.
                throw new NotFoundException<ErrorCode>(
                    executionId,
                    ErrorCode.ScriptExecutionNotFound,
                    $"Script execution with id {executionId} was not found.");
            }

            executionResults.Add(executionResult);
        }

        // Status is checked only after all loads succeed, so a not-found error takes priority over
        // a conflict when a batch has both.
        foreach (ScriptExecutionResult executionResult in executionResults)
        {
            if (executionResult.Status is ScriptExecutionStatus.Pending or ScriptExecutionStatus.Running)
            {
                throw new ConflictException<ErrorCode>(ErrorCode.Conflict, $"Script execution {executionResult.Id} is not in a terminal state and cannot be re-run.");
            }
        }

        // One timestamp is taken for the batch, so every execution re-run by this request records
        // the same time.
        var now = DateTime.UtcNow;

        foreach (ScriptExecutionResult executionResult in executionResults)
        {
            // The execution is reset before its command is scheduled, so the scheduled command
            // targets an already re-run record.
            executionResult.ReRun(now);

            // One command is scheduled per execution and awaited in turn; each is marked as a real
            // run, not a test run.
            await _commandScheduler.ScheduleAsync(
                new ExecuteScriptOnDeviceAsyncCommand
                {
                    DeviceId = executionResult.DeviceId,
                    SessionToken = _callContext.GetSessionToken(),
                    ExecutionResultId = executionResult.Id,
                    TestExecution = false
                });
        }
    }
}
