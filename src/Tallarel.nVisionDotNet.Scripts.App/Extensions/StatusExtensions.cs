using System;
using System.Linq;

using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;

namespace Tallarel.nVisionDotNet.Scripts.App.Extensions;

public static class StatusExtensions
{
	/// <summary>
	/// The state the nVision server reports when it takes the run. Any other value throws.
	/// </summary>
	public static ScriptExecutionStatus ToScriptExecutionStatus(this RunScriptStatus status)
	{
		return status switch
		{
			RunScriptStatus.Running => ScriptExecutionStatus.Running,
			RunScriptStatus.Error => ScriptExecutionStatus.Failed,
			_ => throw new ArgumentException($"Unknown status value: {status}")
		};
	}

	/// <summary>
	/// None maps to null, so a caller can treat a null result as success.
	/// </summary>
	public static ScriptExecutionErrorCode? ToScriptExecutionErrorCode(this RunScriptErrorCode errorCode)
	{
		return errorCode switch
		{
			RunScriptErrorCode.None => null,
			RunScriptErrorCode.DbConnectionProblem => ScriptExecutionErrorCode.DbConnectionProblem,
			RunScriptErrorCode.AgentSystemProblem => ScriptExecutionErrorCode.AgentSystemProblem,
			RunScriptErrorCode.AgentConnectionProblem => ScriptExecutionErrorCode.AgentConnectionProblem,
			RunScriptErrorCode.OsNoSupported => ScriptExecutionErrorCode.OsNoSupported,
			_ => throw new ArgumentException($"Unknown error code value: {errorCode}")
		};
	}

	/// <summary>
	/// Null means there is no result to report yet; a run done with error messages failed.
	/// </summary>
	public static ScriptResultExecutionStatus? ToScriptResultExecutionStatus(this ScriptExecutionNVisionLog nVisionLog)
	{
		return nVisionLog.ResultStatus switch
		{
			NVisionLogResultStatus.Running => null,
			NVisionLogResultStatus.Done => nVisionLog.ErrorMessages.ToErrorModelArray().Any()
				? ScriptResultExecutionStatus.Failed
				: ScriptResultExecutionStatus.Succeeded,
			NVisionLogResultStatus.Cancelled => ScriptResultExecutionStatus.Cancelled,
			NVisionLogResultStatus.TimedOut => ScriptResultExecutionStatus.TimedOut,
			_ => throw new ArgumentException($"Unknown result status: {nVisionLog.ResultStatus}")
		};
	}
}
