/*
 * Returns one page of script execution groups visible to the calling user, with per-group status
 * counts, creator and script details. Handle fetches the user's remote access device id, builds a
 * single grouped projection over execution results, and then adds ordering, filters and paging.
 * The whole chain stays an IQueryable, so it runs as database queries: one for the total count and
 * one for the page.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Queries;

public sealed class GetScriptExecutionGroupsQueryHandler : IQueryHandler<GetScriptExecutionGroupsQuery, PageResultV2<ScriptExecutionGroupListDto>>
{
    private IScriptDbContext scriptDbContext;
    private CallContext callContext;

    public GetScriptExecutionGroupsQueryHandler(IScriptDbContext scriptDbContext, CallContext callContext)
    {
        this.scriptDbContext = scriptDbContext;
        this.callContext = callContext;
    }

    public async Task<PageResultV2<ScriptExecutionGroupListDto>> Handle(GetScriptExecutionGroupsQuery request, CancellationToken cancellationToken)
    {
        // Read before building the query because the device visibility filter below takes this id
        // as input.
        var remoteAccessDeviceId = await this.scriptDbContext.GetUserRemoteAccessDeviceIdAsync(this.callContext, cancellationToken);
        // Global query filters are bypassed, so only the HideFromList test and
        // WhereDeviceVisibleToUser limit which rows are read. Rows are grouped by
        // ExecutionGroupId. Script, creator and date come from one row of each group, and the
        // counts come from every row in it.
        var query = this.scriptDbContext.ScriptExecutionResults
            .IgnoreQueryFilters()
            .AsNoTracking()
            .Where(x => x.HideFromList == false)
            .WhereDeviceVisibleToUser(this.scriptDbContext, this.callContext, remoteAccessDeviceId)
            .GroupBy(x => x.ExecutionGroupId)
            .Select(g => new
            {
                Id = g.Key,
                ScriptName = g.First().ScriptVersion.Name,
                ExecutedByUserId = g.First().CreatedByUser.Id,
                ExecutedByUserFullName = g.First().CreatedByUser.FullName,
                ExecutedByUserUserName = g.First().CreatedByUser.UserName,
                ExecutedByUserDeleted = g.First().CreatedByUser.Deleted,
                CreatedDate = g.First().CreatedDate,
                TotalExecutions = g.Count(),
                SuccessCount = g.Count(x => x.Status == ScriptExecutionStatus.Succeeded),
                ErrorCount = g.Count(x => x.Status == ScriptExecutionStatus.Cancelled || x.Status == ScriptExecutionStatus.Failed || x.Status == ScriptExecutionStatus.Timeout),
                FinishedCount = g.Count(x => x.Status == ScriptExecutionStatus.Succeeded || x.Status == ScriptExecutionStatus.Cancelled || x.Status == ScriptExecutionStatus.Failed || x.Status == ScriptExecutionStatus.Timeout),
                PendingCount = g.Count(x => x.Status == ScriptExecutionStatus.Pending || x.Status == ScriptExecutionStatus.Running),
                OwnerScriptId = g.First().ScriptVersion.OwnerScriptId,
                OwnerScriptSoftDeleted = g.First().ScriptVersion.OwnerScript.SoftDeleted
            })
            .Select(g => new ScriptExecutionGroupListDto
            {
                Id = g.Id,
                Script = new ScriptSimpleDto
                {
                    Id = g.OwnerScriptId,
                    Name = g.ScriptName,
                    Deleted = g.OwnerScriptSoftDeleted
                },
                CreatedDate = g.CreatedDate,
                Status = g.PendingCount > 0 ? ScriptExecutionGroupStatus.Pending : (g.ErrorCount > 0 ? ScriptExecutionGroupStatus.CompletedWithErrors : ScriptExecutionGroupStatus.Completed),
                TotalExecutions = g.TotalExecutions,
                SuccessCount = g.SuccessCount,
                ErrorCount = g.ErrorCount,
                FinishedCount = g.FinishedCount,
                PendingCount = g.PendingCount,
                ExecutedBy = new UserDto
                {
                    Id = g.ExecutedByUserId,
                    Name = string.IsNullOrEmpty(g.ExecutedByUserFullName) ? (string.IsNullOrEmpty(g.ExecutedByUserUserName) ? "" : g.ExecutedByUserUserName) : g.ExecutedByUserFullName,
                    Deleted = g.ExecutedByUserDeleted
                }
            });

        // Only one sort applies: a script name order wins over a created date order. With neither
        // set, groups are sorted by created date ascending.
        if (request.Order?.ScriptName.IsSet(out var asc) == true)
        {
            query = asc ? query.OrderBy(x => x.Script.Name) : query.OrderByDescending(x => x.Script.Name);
        }
        else if (request.Order?.CreatedDate.IsSet(out asc) == true)
        {
            query = asc ? query.OrderBy(x => x.CreatedDate) : query.OrderByDescending(x => x.CreatedDate);
        }
        else
        {
            query = query.OrderBy(x => x.CreatedDate);
        }

        if (!string.IsNullOrEmpty(request.Filter?.ScriptName))
        {
            // Both sides are lowercased, so the match ignores case and finds the text anywhere in
            // the script name.
            var scriptNameFilter = request.Filter.ScriptName.ToLower();
            query = query.Where(x => x.Script.Name.ToLower().Contains(scriptNameFilter));
        }

        if (request.Filter?.Status is { } targetStatus)
        {
            // Compares by underlying integer value, so the filter's status values must match
            // ScriptExecutionGroupStatus numerically.
            query = query.Where(x => (int)x.Status == (int)targetStatus);
        }

        // Counted after filtering but before Skip and Take, so it is the total number of matches,
        // not the page size.
        var count = await query.CountAsync(cancellationToken);

        // A zero offset adds no Skip, and a null Limit returns every remaining row.
        if (request.Offset > 0)
            query = query.Skip(request.Offset);
        if (request.Limit is { } limit)
            query = query.Take(limit);

        var items = await query.ToListAsync(cancellationToken);
        return new PageResultV2<ScriptExecutionGroupListDto>(items, count, request.Offset, request.Limit);
    }
}
