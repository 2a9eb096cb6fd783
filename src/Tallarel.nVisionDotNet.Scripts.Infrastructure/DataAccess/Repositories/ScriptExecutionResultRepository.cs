/*
 * Adds one query to the shared generic repository for script execution results: it loads every
 * execution whose status is Pending or Running, together with its NVisionLog.
 */
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Repositories;

public sealed class ScriptExecutionResultRepository : GenericRepository<ScriptExecutionResult, Guid, ScriptDbContext>, IScriptExecutionResultRepository
{
    /// <summary>
    /// The same context passed to the base is kept here so the custom query can use it directly.
    /// </summary>
    private readonly ScriptDbContext _dbContext;

    public ScriptExecutionResultRepository(IMapper mapper, ScriptDbContext dbContext) : base(mapper, dbContext)
    {
        _dbContext = dbContext;
    }

    /// <summary>
    /// Returns every execution still pending or sent, with its log, for status synchronization at
    /// startup; this can be an empty list.
    /// </summary>
    public async Task<List<ScriptExecutionResult>> GetStaleExecutionsWithNVisionLogsAsync(CancellationToken cancellationToken)
    {
        // Include loads each NVisionLog in this same query; the list is empty when nothing
        // matches.
        return await _dbContext.Set<ScriptExecutionResult>()
            .Include(e => e.NVisionLog)
            .Where(e => e.Status == ScriptExecutionStatus.Pending || e.Status == ScriptExecutionStatus.Running)
            .ToListAsync(cancellationToken);
    }
}
