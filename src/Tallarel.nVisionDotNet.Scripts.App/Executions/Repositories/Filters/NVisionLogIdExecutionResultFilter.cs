using System;
using System.Linq.Expressions;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Repositories.Filters;

/// <summary>
/// The executions whose run on the device is written in the given nVision log entry.
/// </summary>
public sealed class NVisionLogIdExecutionResultFilter(long logId) : IFilter<ScriptExecutionResult>
{
	public Expression<Func<ScriptExecutionResult, bool>> Filter => x => x.NVisionLogId == logId;
}
