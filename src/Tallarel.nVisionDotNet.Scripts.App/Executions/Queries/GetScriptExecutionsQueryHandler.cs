/*
 * Lists script executions the caller may see, one page at a time. The query is limited to visible
 * devices, narrowed by optional filters and sorted by one column. The filtered set is then
 * counted, and only the requested page is loaded with its related entities and mapped to list
 * items. The extension class at the end is shared with the output query:
 * GetUserRemoteAccessDeviceIdAsync must run first, and its result is passed into
 * WhereDeviceVisibleToUser.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Scripts.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Queries;

/// <summary>
///     Provides functionality to retrieve multiple script executions based on specified criteria.
/// </summary>
public sealed class GetScriptExecutionsQueryHandler
    : IQueryHandler<GetScriptExecutionsQuery, PageResultV2<ScriptExecutionListDto>>
{
    private readonly CallContext _callContext;
    private readonly IScriptDbContext _scriptDbContext;

    public GetScriptExecutionsQueryHandler(
        IScriptDbContext scriptDbContext,
        CallContext callContext)
    {
        _scriptDbContext = scriptDbContext;
        _callContext = callContext;
    }

    #region IQueryHandler

    /// <inheritdoc />
    public async Task<PageResultV2<ScriptExecutionListDto>> Handle(
        GetScriptExecutionsQuery request,
        CancellationToken cancellationToken)
    {
        // Null either for privileged callers or for users without a remote access device override.
        var userRemoteAccessDeviceId =
            await _scriptDbContext.GetUserRemoteAccessDeviceIdAsync(_callContext, cancellationToken);

        IQueryable<ScriptExecutionResult> query = _scriptDbContext.ScriptExecutionResults
            .IgnoreQueryFilters() // omit deleted script or script category (backward compatibility)
            .AsNoTracking()
            .WhereDeviceVisibleToUser(_scriptDbContext, _callContext, userRemoteAccessDeviceId);

        ScriptExecutionFiltering? filter = request.Filter;
        // Each filter narrows the query only when set; an empty id array counts as no filter
        // rather than matching nothing.
        if (filter?.ScriptId is { } scriptId)
            query = query.Where(x => x.ScriptId == scriptId);
        // When filtering by executor, executions with no recorded creator are always excluded.
        if (filter?.ExecutedByIds is { Length: > 0 } executedByIds)
            query = query.Where(x => x.CreatedBy.HasValue && executedByIds.Contains(x.CreatedBy.Value));
        if (filter?.DeviceIds is { Length: > 0 } deviceIds)
            query = query.Where(x => deviceIds.Contains(x.DeviceId));
        if (filter?.ExecutionGroupId is { } executionGroupId)
            query = query.Where(x => x.ExecutionGroupId == executionGroupId);

        // The first requested column sorts; with none, the newest runs come first.
        ScriptExecutionOrdering? order = request.Order;
        // Columns are tried in the fixed order script name, executor, device name; for example, a
        // request with device name ascending and created date ascending sorts by device name only.
        // Created date sorts descending unless it is explicitly set ascending.
        query = order?.ScriptName.IsSet(out bool asc) == true ? Sort(query, x => x.ScriptVersion!.Name, asc)
            : order?.ExecutedByName.IsSet(out asc) == true ? Sort(query, x => x.CreatedByUser!.FullName, asc)
            : order?.DeviceName.IsSet(out asc) == true ? Sort(query, x => x.Device!.DeviceName, asc)
            : Sort(query, x => x.CreatedDate, order?.CreatedDate.IsSet(out asc) == true && asc);

        // The count runs before Skip and Take, so totalItems is the size of the whole filtered
        // set, not of the page.
        int totalItems = await query.CountAsync(cancellationToken);

        // With no limit, Take uses the total count, which returns every row after the offset; with
        // 50 matches, offset 20 and no limit, 30 rows come back.
        ScriptExecutionResult[] executionResults = await query
            .Skip(request.Offset)
            .Take(request.Limit ?? totalItems)
            .Include(x => x.NVisionLog)
            .Include(x => x.Device)
            .Include(x => x.CreatedByUser)
            .Include(x => x.ScriptVersion).ThenInclude(x => x!.CreatedByUser)
            .Include(x => x.ScriptVersion).ThenInclude(x => x!.OwnerScript).ThenInclude(x => x.Category)
            .ToArrayAsync(cancellationToken);

        // The request's own limit, possibly null, is passed on rather than the count actually used
        // in Take.
        return new PageResultV2<ScriptExecutionListDto>(
            executionResults.Select(MapToDto).ToArray(), totalItems, request.Offset, request.Limit);
    }

    /// <summary>
    /// A single generic helper lets string and DateTime keys share the choice between OrderBy and
    /// OrderByDescending.
    /// </summary>
    private static IQueryable<ScriptExecutionResult> Sort<TKey>(IQueryable<ScriptExecutionResult> query,
        System.Linq.Expressions.Expression<Func<ScriptExecutionResult, TKey>> key, bool asc)
        => asc ? query.OrderBy(key) : query.OrderByDescending(key);

    #endregion

    /// <summary>
    /// Reads ScriptVersion, its OwnerScript and Category, and Device without null checks, so it
    /// relies on the Include calls in Handle; the user navigations are the only ones treated as
    /// optional.
    /// </summary>
    private static ScriptExecutionListDto MapToDto(ScriptExecutionResult executionResult)
    {
        // Both user names fall back from full name to user name to empty. A missing executor id
        // maps to 0, and a script version without a creator id gets no creator object. The
        // standard output is converted by extension helpers, which also report whether it needed
        // trimming.
        return new ScriptExecutionListDto
        {
            Id = executionResult.Id,
            ExecutionGroupId = executionResult.ExecutionGroupId,
            Script = new Contracts.Scripts.Models.ScriptSimpleDto
            {
                Id = executionResult.ScriptVersion.OwnerScriptId,
                Name = executionResult.ScriptVersion.Name,
                Deleted = executionResult.ScriptVersion.OwnerScript.SoftDeleted,
            },
            ScriptVersion = new Contracts.Scripts.Models.VersionMetadata
            {
                VersionNumber = executionResult.ScriptVersion.Number,
                CreatedAt = executionResult.ScriptVersion.CreatedDate,
                CreatedBy = executionResult.ScriptVersion.CreatedBy is null
                    ? null
                    : new Contracts.Interoperability.Models.UserDto
                    {
                        Id = executionResult.ScriptVersion.CreatedBy.Value,
                        Name = executionResult.ScriptVersion.CreatedByUser is null
                            ? string.Empty
                            : !string.IsNullOrEmpty(executionResult.ScriptVersion.CreatedByUser.FullName)
                                ? executionResult.ScriptVersion.CreatedByUser.FullName
                                : !string.IsNullOrEmpty(executionResult.ScriptVersion.CreatedByUser.UserName)
                                    ? executionResult.ScriptVersion.CreatedByUser.UserName
                                    : string.Empty,
                        Deleted = executionResult.ScriptVersion.CreatedByUser?.Deleted ?? false,
                    },
            },
            ScriptCategory = new Contracts.Categories.Models.ScriptCategorySimpleDto
            {
                Id = executionResult.ScriptVersion.OwnerScript.CategoryId,
                Name = executionResult.ScriptVersion.OwnerScript.Category.Name,
                IsDefault = executionResult.ScriptVersion.OwnerScript.Category.IsDefault,
                Deleted = executionResult.ScriptVersion.OwnerScript.Category.SoftDeleted,
            },
            Device = new Contracts.Interoperability.Models.DeviceDto
            {
                Id = executionResult.DeviceId,
                FriendlyName = string.IsNullOrEmpty(executionResult.Device.FriendlyName)
                    ? string.Empty
                    : executionResult.Device.FriendlyName,
                Name = string.IsNullOrEmpty(executionResult.Device.DeviceName)
                    ? string.Empty
                    : executionResult.Device.DeviceName,
                Dns = string.IsNullOrEmpty(executionResult.Device.Dns)
                    ? string.Empty
                    : executionResult.Device.Dns,
                Ip = string.IsNullOrEmpty(executionResult.Device.Ip) ? string.Empty : executionResult.Device.Ip,
                Deleted = executionResult.Device.Deleted,
            },
            ExecutedBy = new Contracts.Interoperability.Models.UserDto
            {
                Id = executionResult.CreatedBy ?? 0,
                Name = !string.IsNullOrEmpty(executionResult.CreatedByUser?.FullName)
                    ? executionResult.CreatedByUser.FullName
                    : !string.IsNullOrEmpty(executionResult.CreatedByUser?.UserName)
                        ? executionResult.CreatedByUser.UserName
                        : string.Empty,
                Deleted = executionResult.CreatedByUser?.Deleted ?? false,
            },
            Status = executionResult.Status,
            CreatedDate = executionResult.CreatedDate,
            FinishedDate = executionResult.FinishedDate,
            StandardOutput = (executionResult.NVisionLog?.Output).ToStringOutput(),
            StandardOutputTrimmed = (executionResult.NVisionLog?.Output).NeedToTrim(),
            ErrorCount = (executionResult.NVisionLog?.ErrorMessages).ToErrorModelArray().Length,
            FailureReason = executionResult.FailureReason,
            FailureErrorCode = executionResult.ErrorCode,
        };
    }
}

/// <summary>
///     Query filter helpers restricting script execution results to the devices visible to the calling user,
///     including the per-user remote access device.
/// </summary>
internal static class ScriptExecutionDeviceAccessExtensions
{
    /// <summary>
    ///     Resolves the caller's remote access device id. Privileged (AccessToAllDepartments) callers skip the lookup;
    ///     their query is unrestricted anyway.
    /// </summary>
    public static async Task<int?> GetUserRemoteAccessDeviceIdAsync(
        this IScriptDbContext dbContext,
        CallContext callContext,
        CancellationToken cancellationToken)
    {
        // Privileged callers are never filtered by device, so the user lookup is skipped.
        if (callContext.HasRole("AccessToAllDepartments"))
        {
            return null;
        }

        int userId = callContext.GetUserId();

        // Yields null when no user row matches the caller's id or the user has no override set.
        return await dbContext.Users
            .Where(p => p.Id == userId)
            .Select(p => p.UserRemoteAccessDeviceId)
            .FirstOrDefaultAsync(cancellationToken);
    }

    /// <summary>
    ///     Restricts execution results to devices the caller is allowed to see:
    ///     • Privileged users (AccessToAllDepartments) see everything;
    ///     • Otherwise visible when the device appears in the user's UserDevicePermissions (HostId = DeviceId);
    ///     • OR the user has a remote access device override pointing at this device.
    /// </summary>
    /// <param name="query">Base query over script execution results.</param>
    /// <param name="dbContext">Database context.</param>
    /// <param name="callContext">Request call context (user, roles).</param>
    /// <param name="userRemoteAccessDeviceId">Resolved remote access device id for the caller (null when privileged).</param>
    public static IQueryable<ScriptExecutionResult> WhereDeviceVisibleToUser(
        this IQueryable<ScriptExecutionResult> query,
        IScriptDbContext dbContext,
        CallContext callContext,
        int? userRemoteAccessDeviceId)
    {
        // The role is checked again here rather than inferred from a null device id, since
        // non-privileged users can also have a null override.
        if (callContext.HasRole("AccessToAllDepartments"))
        {
            return query;
        }

        int userId = callContext.GetUserId();

        // The permission query is kept as an IQueryable, so EF Core composes it into the outer
        // query as a subquery instead of loading the ids first.
        IQueryable<int> accessibleDeviceIds = dbContext.UserDevicePermissions
            .Where(p => p.UserId == userId)
            .Select(p => p.HostId);

        // Without an override, only devices granted through UserDevicePermissions are visible.
        if (userRemoteAccessDeviceId is null)
        {
            return query.Where(x => accessibleDeviceIds.Contains(x.DeviceId));
        }

        // With permission hosts 4 and 9 and an override of 12, executions on devices 4, 9 and 12
        // are visible.
        return query.Where(
            x => accessibleDeviceIds.Contains(x.DeviceId) || x.DeviceId == userRemoteAccessDeviceId);
    }
}
