/*
 * Applies a finished nVision log to the script execution result linked to it. Handle looks up a
 * result by the command's log id, loading its NVisionLog with it. It converts that log to an
 * execution status with ToScriptResultExecutionStatus and passes the status and the log's
 * CompletedAt to SaveResult on the result.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Executions.Repositories.Filters;
using Tallarel.nVisionDotNet.Scripts.App.Executions.Repositories.Ordering;
using Tallarel.nVisionDotNet.Scripts.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Commands;

/// <summary>
/// Handles the saving of script execution output from a nVision log event.
/// </summary>
public sealed class SaveScriptExecutionOutputCommandHandler : ICommandHandler<SaveScriptExecutionOutputCommand>
{
    private readonly ILogger<SaveScriptExecutionOutputCommandHandler> _logger;
    private readonly IScriptExecutionResultRepository _scriptExecutionResultRepository;

    /// <summary>
    /// Initializes a new instance of the <see cref="SaveScriptExecutionOutputCommandHandler"/> class.
    /// </summary>
    /// <param name="logger">The logger instance.</param>
    /// <param name="scriptExecutionResultRepository">The repository for accessing script execution results.</param>
    public SaveScriptExecutionOutputCommandHandler(
        ILogger<SaveScriptExecutionOutputCommandHandler> logger,
        IScriptExecutionResultRepository scriptExecutionResultRepository)
    {
        _logger = logger;
        _scriptExecutionResultRepository = scriptExecutionResultRepository;
    }

    /// <inheritdoc />
    public async Task Handle(SaveScriptExecutionOutputCommand request, CancellationToken cancellationToken)
    {
        // When several results share the log id, ascending creation date picks the oldest; the
        // include loads NVisionLog so it can be read below.
        var scriptExecutionResult = await _scriptExecutionResultRepository.GetFirstOrDefaultAsync(
            filters: [
                new NVisionLogIdExecutionResultFilter(request.LogId)
            ],
            orderBy: new CreatedDateExecutionResultOrder(true),
            includes: [
                new IncludeSingle<ScriptExecutionResult, ScriptExecutionNVisionLog>(x => x.NVisionLog)
            ],
            cancellationToken: cancellationToken
        );

        // A missing result and a result without a log both end here with a warning and no
        // exception, so the command completes without changing anything.
        if (scriptExecutionResult?.NVisionLog is null)
        {
            _logger.LogWarning("No script execution found for LogId: {LogId}", request.LogId);
            return;
        }

        // The status and the completion time both come from the same loaded log.
        scriptExecutionResult.SaveResult(
            scriptExecutionResult.NVisionLog.ToScriptResultExecutionStatus(),
            scriptExecutionResult.NVisionLog.CompletedAt
        );
    }
}
