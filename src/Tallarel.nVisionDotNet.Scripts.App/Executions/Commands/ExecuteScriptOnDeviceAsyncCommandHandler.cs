/*
 * Runs one queued script on a device and records the outcome on its stored execution result.
 * Handle loads the result record, has ResolveScriptBytesAsync turn the script version into UTF-8
 * bytes, and passes them to the JSON-RPC connector with a timeout picked by the test flag. The
 * connector's log id, status and error details are then written onto the same result object.
 * Errors while resolving or dispatching are caught and mark the result as failed to start instead
 * of propagating.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Scripts.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.App.Services.PredefinedScripts;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Commands;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;
using System.Text;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Commands;

/// <summary>
///     Handler for dispatching a single script execution to nVision via the JSON-RPC connector.
/// </summary>
public sealed class ExecuteScriptOnDeviceAsyncCommandHandler : ICommandHandler<ExecuteScriptOnDeviceAsyncCommand>
{
    /// <summary>
    ///     Timeout length (in seconds) for a normal (non-test) script execution on a device.
    /// </summary>
    public const int TimeoutSecForNormalExecution = 3600;

    /// <summary>
    ///     Timeout length (in seconds) for a test script execution on a device.
    /// </summary>
    public const int TimeoutSecForTestExecution = 60;

    private readonly IScriptExecutionConnector _connector;
    private readonly IScriptExecutionResultRepository _executionResultRepository;
    private readonly ILogger<ExecuteScriptOnDeviceAsyncCommandHandler> _logger;
    private readonly IPredefinedScriptService _predefinedScriptService;
    private readonly IScriptRepository _scriptRepository;

    public ExecuteScriptOnDeviceAsyncCommandHandler(
        IScriptExecutionConnector connector,
        IScriptExecutionResultRepository executionResultRepository,
        IScriptRepository scriptRepository,
        IPredefinedScriptService predefinedScriptService,
        ILogger<ExecuteScriptOnDeviceAsyncCommandHandler> logger)
    {
        _connector = connector;
        _executionResultRepository = executionResultRepository;
        _scriptRepository = scriptRepository;
        _predefinedScriptService = predefinedScriptService;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task Handle(ExecuteScriptOnDeviceAsyncCommand request, CancellationToken cancellationToken)
    {
        // The result record supplies the script id and version. Without it nothing is dispatched:
        // a warning is logged and the command ends quietly.
        ScriptExecutionResult? executionResult =
            await _executionResultRepository.GetByIdAsync(request.ExecutionResultId, cancellationToken);

        if (executionResult == null)
        {
            _logger.LogWarning(
                "ExecutionResult {ExecutionResultId} not found, skipping execution on DeviceId={DeviceId}",
                request.ExecutionResultId,
                request.DeviceId);

            return;
        }

        ExecuteScriptOnDeviceResponse response;

        try
        {
            // Resolution sits inside the try block, so a missing script version also ends up
            // marking the result as failed to start.
            byte[] scriptBytes = await ResolveScriptBytesAsync(
                executionResult.ScriptId,
                executionResult.ScriptVersionNumber,
                request.DeviceId,
                cancellationToken);

            // A test run gets 60 seconds and any other run gets 3600, so a test that is still
            // running after one minute is cut off by the device-side timeout.
            response = await _connector.ExecuteScriptOnDeviceAsync(new ExecuteScriptOnDeviceRequest
            {
                DeviceId = request.DeviceId,
                Script = scriptBytes,
                SessionToken = request.SessionToken,
                TimeoutSec = request.TestExecution ? TimeoutSecForTestExecution : TimeoutSecForNormalExecution
            }, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(
                ex,
                "Failed to dispatch script to DeviceId={DeviceId} via JSON-RPC connector",
                request.DeviceId);

            // The exception is not rethrown, and the early return skips AssignNVisionLogId, so a
            // failed dispatch never gets a log id.
            executionResult.MarkAsFailedToStart(ex.Message);

            return;
        }

        // An Error status is only logged here. Execution still falls through, so the error code
        // and message are stored on the result like any other response.
        if (response.Status == RunScriptStatus.Error)
        {
            _logger.LogError(
                "NVision returned error for DeviceId={DeviceId}: {ErrorMsg} (ErrorCode={ErrorCode})",
                request.DeviceId,
                response.ErrorMsg,
                response.ErrorCode);
        }

        // The extension methods convert the connector's status and error code into the domain's
        // execution enums before they are stored.
        executionResult.AssignNVisionLogId(
            response.LogId,
            response.Status.ToScriptExecutionStatus(),
            response.ErrorCode.ToScriptExecutionErrorCode(),
            response.ErrorMsg);
    }

    private async Task<byte[]> ResolveScriptBytesAsync(
        Guid scriptId,
        int versionNumber,
        int deviceId,
        CancellationToken cancellationToken)
    {
        Domain.Models.Script? script = await _scriptRepository.GetByIdAsync(scriptId, cancellationToken);

        // A script id the repository cannot find is handled like a custom script, so its content
        // is looked up among the stored versions.
        if (script is null || script.Source == ScriptSource.Custom)
        {
            var content = await _scriptRepository.GetVersionAsync(scriptId, versionNumber, cancellationToken);

            if (content is null)
            {
                // Handle catches this and records it as a failed start.
                throw new InvalidOperationException(
                    $"ScriptVersion {scriptId}\\{versionNumber} not found when executing on device {deviceId}.");
            }

            return Encoding.UTF8.GetBytes(content.Content);
        }

        // Any non-custom source is loaded through the predefined script service. A missing
        // built-in author is passed as an empty string rather than null.
        return Encoding.UTF8.GetBytes(
            await _predefinedScriptService.GetScriptContentAsync(
                script.Id,
                versionNumber,
                script.Source,
                script.BuiltinScriptAuthor ?? string.Empty));
    }
}
