using System;
using System.Linq;

using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;

namespace Tallarel.nVisionDotNet.Scripts.App.Extensions;

public static class StatusExtensions
{
	/// <summary>
	/// Only Done and Failed are final states that map. Any other value throws.
	/// </summary>
	public static ScriptExecutionStatus ToScriptExecutionStatus(this RunScriptStatus status)
	{
		return status switch
		{
			RunScriptStatus.Done => ScriptExecutionStatus.Completed,
			RunScriptStatus.Failed => ScriptExecutionStatus.Failed,
			_ => throw new ArgumentException($"Unknown status value: {status}")
		};
	}

	/// <summary>
	/// NoError maps to null, so a caller can treat a null result as success.
	/// </summary>
	public static ScriptExecutionErrorCode? ToScriptExecutionErrorCode(this RunScriptErrorCode errorCode)
	{
		return errorCode switch
		{
			RunScriptErrorCode.NoError => null,
			RunScriptErrorCode.ScriptNotFound => ScriptExecutionErrorCode.ScriptNotFound,
			RunScriptErrorCode.ScriptExecutionError => ScriptExecutionErrorCode.ScriptExecutionError,
			RunScriptErrorCode.AllRunsFailed => ScriptExecutionErrorCode.AllRunsFailed,
			RunScriptErrorCode.UnknownError => ScriptExecutionErrorCode.UnknownError,
			_ => throw new ArgumentException($"Unknown error code value: {errorCode}")
		};
	}

	/// <summary>
	/// Null means there is no result to report yet.
	/// </summary>
	public static ScriptResultExecutionStatus? ToScriptResultExecutionStatus(this ScriptExecutionNVisionLog nVisionLog)
	{
		return nVisionLog.ResultStatus switch
		{
			NVisionLogResultStatus.NoResult => null,
			NVisionLogResultStatus.Completed => nVisionLog.ErrorMessages.ToErrorModelArray().Any()
				? ScriptResultExecutionStatus.Finished
				: ScriptResultExecutionStatus.Success,
			NVisionLogResultStatus.ExecutionError => ScriptResultExecutionStatus.ExecutionError,
			NVisionLogResultStatus.UnknownError => ScriptResultExecutionStatus.UnknownError,
			_ => throw new ArgumentException($"Unknown result status: {nVisionLog.ResultStatus}")
		};
	}
}
