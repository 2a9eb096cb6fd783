/*
 * Defines the contracts for running a script on a device: a request goes through
 * IScriptExecutionConnector and returns a response whose LogId can be passed to
 * IScriptExecutionNotificationService inside a ScriptExecutionNotificationArgument.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;

public class ExecuteScriptOnDeviceRequest
{
    public required int DeviceId { get; init; }

    public required string SessionToken { get; init; }

    public required byte[] Script { get; init; }

    /// <summary>
    /// Not required, so it is 0 when omitted, as is ErrorsLimit.
    /// </summary>
    public int TimeoutSec { get; init; }

    public int ErrorsLimit { get; init; }
}

public class ExecuteScriptOnDeviceResponse
{
    public required RunScriptStatus Status { get; init; }

    /// <summary>
    /// Starts as an empty string, so it is never null when left unset.
    /// </summary>
    public string ErrorMsg { get; init; } = String.Empty;
    
    /// <summary>
    /// Is None (0) when left unset.
    /// </summary>
    public RunScriptErrorCode ErrorCode { get; init; }
    
    public required long LogId { get; init; }
}

public struct ScriptExecutionNotificationArgument
{
    public long LogId { get; set; }
}

public interface IScriptExecutionConnector
{
    Task<ExecuteScriptOnDeviceResponse> ExecuteScriptOnDeviceAsync(
        ExecuteScriptOnDeviceRequest request,
        CancellationToken cancellationToken = default);

}

public interface IScriptExecutionNotificationService
{
    Task NotifyScriptExecution(ScriptExecutionNotificationArgument argument);
}

public enum RunScriptStatus
{
    Running = 0,
    Error = 1
}

public enum RunScriptErrorCode
{
    None = 0,
    DbConnectionProblem = 1,
    AgentSystemProblem = 2,
    AgentConnectionProblem = 3,
    OsNoSupported = 4
}
