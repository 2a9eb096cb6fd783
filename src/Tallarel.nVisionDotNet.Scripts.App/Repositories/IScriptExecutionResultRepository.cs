/*
 * Extends the generic Guid-keyed repository for execution results with one query for stale
 * executions together with their nVision logs.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;

namespace Tallarel.nVisionDotNet.Scripts.App.Repositories;

public interface IScriptExecutionResultRepository : IGenericRepository<ScriptExecutionResult, Guid>
{
    Task<List<ScriptExecutionResult>> GetStaleExecutionsWithNVisionLogsAsync(CancellationToken cancellationToken);
}
