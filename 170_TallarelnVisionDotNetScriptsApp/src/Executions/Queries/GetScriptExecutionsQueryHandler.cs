using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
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
        var userRemoteAccessDeviceId =
            await _scriptDbContext.GetUserRemoteAccessDeviceIdAsync(_callContext, cancellationToken);

        IQueryable<ScriptExecutionResult> query = _scriptDbContext.ScriptExecutionResults
            .IgnoreQueryFilters() // omit deleted script or script category (backward compatibility)
            .AsNoTracking()
            .WhereDeviceVisibleToUser(_scriptDbContext, _callContext, userRemoteAccessDeviceId)
            .ApplyFilters(request)
            .ApplySorting(request);

        int totalItems = await query.CountAsync(cancellationToken);

        ScriptExecutionResult[] executionResults = await query
            .Skip((request.CurrentPage - 1) * request.PageSize)
            .Take(request.PageSize)
            .Select(x => new ScriptExecutionResult
            {
                Id = x.Id,
                ExecutionGroupId = x.ExecutionGroupId,
                ScriptVersion = new ScriptVersion
                {
                    Number = x.ScriptVersion.Number,
                    CreatedDate = x.ScriptVersion.CreatedDate,
                    CreatedBy = x.ScriptVersion.CreatedBy,
                    CreatedByUser = x.ScriptVersion.CreatedByUser,
                    OwnerScript = new Script
                    {
                        CategoryId = x.ScriptVersion.OwnerScript.CategoryId,
                        Category = x.ScriptVersion.OwnerScript.Category,
                        Builtin = x.ScriptVersion.OwnerScript.Builtin,
                        Id = x.ScriptVersion.OwnerScript.Id,
                        SoftDeleted = x.ScriptVersion.OwnerScript.SoftDeleted,
                    },
                },
                Device = new Device
                {
                    Id = x.Device.Id,
                    IsMasterDevice = x.Device.IsMasterDevice,
                    DeviceName = x.Device.DeviceName,
                    FriendlyName = x.Device.FriendlyName,
                    Deleted = x.Device.Deleted,
                    Ip = x.Device.Ip,
                    Dns = x.Device.Dns,
                },
                CreatedByUser = x.CreatedByUser,
                CreatedBy = x.CreatedBy,
                Status = x.Status,
                CreatedDate = x.CreatedDate,
                FinishedDate = x.FinishedDate,
                NVisionLog = new ScriptExecutionNVisionLog
                {
                    Output = x.NVisionLog != null ? x.NVisionLog.Output : null,
                    ErrorMessages = x.NVisionLog != null ? x.NVisionLog.ErrorMessages : null,
                },
                FailureReason = x.FailureReason,
                ErrorCode = x.ErrorCode,
            }).ToArrayAsync(cancellationToken);

        return PageResultV2<ScriptExecutionListDto>.Create(
            executionResults.Select(MapToDto),
            request.CurrentPage,
            request.PageSize,
            totalItems);
    }

    #endregion

    private static ScriptExecutionListDto MapToDto(ScriptExecutionResult executionResult)
    {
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
        if (callContext.HasRole("AccessToAllDepartments"))
        {
            return null;
        }

        int userId = callContext.GetUserId();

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
        if (callContext.HasRole("AccessToAllDepartments"))
        {
            return query;
        }

        int userId = callContext.GetUserId();

        IQueryable<int> accessibleDeviceIds = dbContext.UserDevicePermissions
            .Where(p => p.UserId == userId)
            .Select(p => p.HostId);

        if (userRemoteAccessDeviceId is null)
        {
            return query.Where(x => accessibleDeviceIds.Contains(x.DeviceId));
        }

        return query.Where(
            x => accessibleDeviceIds.Contains(x.DeviceId) || x.DeviceId == userRemoteAccessDeviceId);
    }
}
