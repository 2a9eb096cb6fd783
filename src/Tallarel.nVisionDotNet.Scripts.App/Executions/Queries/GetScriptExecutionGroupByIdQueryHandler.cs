/*
 * Loads every execution result in one execution group that the calling user may see and summarises
 * them as a ScriptExecutionGroupDto holding one item per execution. It uses the same
 * device-visibility and eager-loading path as the single-execution query, then takes the script,
 * creator and creation date from the first row and derives an overall status from the per-row
 * statuses. An empty result set, whether the group is absent or entirely hidden by the filter,
 * raises NotFoundException.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.App.Extensions;

using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Queries;

public sealed class GetScriptExecutionGroupByIdQueryHandler : IQueryHandler<GetScriptExecutionGroupByIdQuery, ScriptExecutionGroupDto>
{
    private readonly IScriptDbContext _scriptDbContext;
    private readonly CallContext _callContext;

    public GetScriptExecutionGroupByIdQueryHandler(IScriptDbContext scriptDbContext, CallContext callContext)
    {
        _scriptDbContext = scriptDbContext;
        _callContext = callContext;
    }

    public async Task<ScriptExecutionGroupDto> Handle(GetScriptExecutionGroupByIdQuery request, CancellationToken cancellationToken)
    {
        // Awaited first because the visibility filter in the query below needs this device id.
        var deviceId = await _scriptDbContext.GetUserRemoteAccessDeviceIdAsync(_callContext, cancellationToken);

        // The version's creator is not loaded here and no version metadata is produced; the
        // group-id Where is applied after the visibility filter, and ToArrayAsync materialises all
        // matching rows so counting and mapping run in memory.
        var results = await _scriptDbContext.ScriptExecutionResults
            .IgnoreQueryFilters()
            .AsNoTracking()
            .WhereDeviceVisibleToUser(_scriptDbContext, _callContext, deviceId)
            .Include(x => x.NVisionLog)
            .Include(x => x.Device)
            .Include(x => x.CreatedByUser)
            .Include(x => x.ScriptVersion)
                .ThenInclude(x => x.OwnerScript)
                    .ThenInclude(x => x.Category)
            .Where(x => x.ExecutionGroupId == request.Id)
            .ToArrayAsync(cancellationToken);

        if (!results.Any())
        {
            throw new NotFoundException<ErrorCode>(request.Id, ErrorCode.ScriptExecutionNotFound, "Script execution not found.");
        }

        // The query applies no ordering, so the first row is whichever the database returned
        // first; if rows in a group differed in script version, creator or date, the values shown
        // would depend on that order.
        var script = results.First().ScriptVersion;
        var user = results.First().CreatedByUser;
        var createdDate = results.First().CreatedDate;
        // Failed, Succeeded and Cancelled count as finished; Pending and Running count as in
        // progress.
        var finishedCount = results.Count(x => x.Status == ScriptExecutionStatus.Failed || x.Status == ScriptExecutionStatus.Succeeded || x.Status == ScriptExecutionStatus.Cancelled);
        // These counts drive the group status. Example: Succeeded, Running, Failed gives
        // finishedCount 2 and inProgressCount 1, so Pending; Succeeded, Cancelled gives 2 and 0,
        // so Completed; a group with no row in either set also ends up Pending.
        var inProgressCount = results.Count(x => x.Status == ScriptExecutionStatus.Pending || x.Status == ScriptExecutionStatus.Running);

        // ExecutedBy takes its Id from the loaded user, so when the first row's user did not load
        // the Id is 0 and Deleted is true. Each item's ErrorCount is the length of the array
        // ToErrorModelArray builds from that row's error messages, the same conversion the
        // single-execution query returns as Errors; device strings that are null or empty become
        // "".
        return new ScriptExecutionGroupDto
        {
            ExecutionGroupId = request.Id,
            Script = new ScriptSimpleDto
            {
                Id = script.OwnerScriptId,
                Name = script.Name,
                Deleted = script.OwnerScript.SoftDeleted
            },
            CreatedDate = createdDate,
            Status = inProgressCount > 0
                ? ScriptExecutionGroupStatus.Pending
                : finishedCount > 0
                    ? ScriptExecutionGroupStatus.Completed
                    : ScriptExecutionGroupStatus.Pending,
            ExecutedBy = new UserDto
            {
                Id = user?.Id ?? 0,
                Name = !string.IsNullOrEmpty(user?.FullName)
                    ? user.FullName
                    : !string.IsNullOrEmpty(user?.UserName)
                        ? user.UserName
                        : "",
                Deleted = user?.Deleted ?? true
            },
            Items = [.. results.Select(x => new ScriptExecutionSimpleDto
            {
                Id = x.Id,
                Device = new DeviceDto
                {
                    Id = x.DeviceId,
                    FriendlyName = string.IsNullOrEmpty(x.Device.FriendlyName) ? "" : x.Device.FriendlyName,
                    Name = string.IsNullOrEmpty(x.Device.DeviceName) ? "" : x.Device.DeviceName,
                    Dns = string.IsNullOrEmpty(x.Device.Dns) ? "" : x.Device.Dns,
                    Ip = string.IsNullOrEmpty(x.Device.Ip) ? "" : x.Device.Ip,
                    Deleted = x.Device.Deleted
                },
                Status = x.Status,
                CreatedDate = x.CreatedDate,
                FinishedDate = x.FinishedDate,
                ErrorCount = (x.NVisionLog?.ErrorMessages).ToErrorModelArray().Length,
                FailureReason = x.FailureReason,
                FailureErrorCode = x.ErrorCode
            })]
        };
    }
}
