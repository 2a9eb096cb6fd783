/*
 * Loads one script execution result by id for the calling user and flattens it into a
 * ScriptExecutionDto, together with its script version, owning script, category, device, executing
 * user and log. The handler first resolves a device id from the call context and passes it to
 * WhereDeviceVisibleToUser, so the id lookup runs only over rows that filter admits. Every
 * navigation read during mapping is loaded eagerly by the Include chain before the entity is
 * turned into the DTO.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.App.Extensions;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Queries;

/// <summary>
/// Built with a database context and the per-call CallContext, both held for the handler's lifetime
/// and read on every Handle call.
/// </summary>
public sealed class GetScriptExecutionByIdQueryHandler : IQueryHandler<GetScriptExecutionByIdQuery, ScriptExecutionDto>
{
    private readonly IScriptDbContext _scriptDbContext;
    private readonly CallContext _callContext;

    public GetScriptExecutionByIdQueryHandler(IScriptDbContext scriptDbContext, CallContext callContext)
    {
        _scriptDbContext = scriptDbContext;
        _callContext = callContext;
    }

    public async Task<ScriptExecutionDto> Handle(GetScriptExecutionByIdQuery request, CancellationToken cancellationToken)
    {
        // Awaited before the query is built because the visibility filter below takes this device
        // id as an argument.
        var deviceId = await _scriptDbContext.GetUserRemoteAccessDeviceIdAsync(_callContext, cancellationToken);

        // IgnoreQueryFilters bypasses any global query filters on these entity types, including
        // the included navigations, so records flagged as deleted can still come back and their
        // state is exposed through the Deleted fields; AsNoTracking keeps these read-only entities
        // out of the change tracker.
        var result = await _scriptDbContext.ScriptExecutionResults
            .IgnoreQueryFilters()
            .AsNoTracking()
            .WhereDeviceVisibleToUser(_scriptDbContext, _callContext, deviceId)
            .Include(x => x.NVisionLog)
            .Include(x => x.Device)
            .Include(x => x.CreatedByUser)
            .Include(x => x.ScriptVersion)
                .ThenInclude(x => x.CreatedByUser)
            .Include(x => x.ScriptVersion)
                .ThenInclude(x => x.OwnerScript)
                    .ThenInclude(x => x.Category)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        // A nonexistent id and an id excluded by the visibility filter both reach this branch and
        // raise the same exception, so the caller cannot tell them apart.
        if (result == null)
        {
            throw new NotFoundException<ErrorCode>(request.Id, ErrorCode.ScriptExecutionNotFound, "Script execution not found.");
        }

        // User names fall back from a non-empty FullName to a non-empty UserName to "". A null
        // version CreatedBy gives a null CreatedBy; a set id whose user did not load keeps the id
        // with Name "" and Deleted true. ExecutedBy is always built: a null CreatedBy with no
        // loaded user gives Id 0, Name "", Deleted true. Null or empty device strings become "".
        // When no log is loaded, the null-conditional passes null into the output and error
        // extension methods.
        return new ScriptExecutionDto
        {
            Id = result.Id,
            ExecutionGroupId = result.ExecutionGroupId,
            Script = new ScriptSimpleDto
            {
                Id = result.ScriptVersion.OwnerScriptId,
                Name = result.ScriptVersion.Name,
                Deleted = result.ScriptVersion.OwnerScript.SoftDeleted
            },
            ScriptVersion = new VersionMetadata
            {
                VersionNumber = result.ScriptVersion.Number,
                CreatedAt = result.ScriptVersion.CreatedDate,
                CreatedBy = result.ScriptVersion.CreatedBy == null
                    ? null
                    : new UserDto
                    {
                        Id = result.ScriptVersion.CreatedBy.Value,
                        Name = result.ScriptVersion.CreatedByUser == null
                            ? ""
                            : !string.IsNullOrEmpty(result.ScriptVersion.CreatedByUser.FullName)
                                ? result.ScriptVersion.CreatedByUser.FullName
                                : !string.IsNullOrEmpty(result.ScriptVersion.CreatedByUser.UserName)
                                    ? result.ScriptVersion.CreatedByUser.UserName
                                    : "",
                        Deleted = result.ScriptVersion.CreatedByUser?.Deleted ?? true
                    }
            },
            ScriptCategory = new ScriptCategorySimpleDto
            {
                Id = result.ScriptVersion.OwnerScript.CategoryId,
                Name = result.ScriptVersion.OwnerScript.Category.Name,
                IsDefault = result.ScriptVersion.OwnerScript.Category.IsDefault,
                Deleted = result.ScriptVersion.OwnerScript.Category.SoftDeleted
            },
            Device = new DeviceDto
            {
                Id = result.DeviceId,
                FriendlyName = string.IsNullOrEmpty(result.Device.FriendlyName) ? "" : result.Device.FriendlyName,
                Name = string.IsNullOrEmpty(result.Device.DeviceName) ? "" : result.Device.DeviceName,
                Dns = string.IsNullOrEmpty(result.Device.Dns) ? "" : result.Device.Dns,
                Ip = string.IsNullOrEmpty(result.Device.Ip) ? "" : result.Device.Ip,
                Deleted = result.Device.Deleted
            },
            ExecutedBy = new UserDto
            {
                Id = result.CreatedBy?? 0,
                Name = !string.IsNullOrEmpty(result.CreatedByUser?.FullName)
                    ? result.CreatedByUser.FullName
                    : !string.IsNullOrEmpty(result.CreatedByUser?.UserName)
                        ? result.CreatedByUser.UserName
                        : "",
                Deleted = result.CreatedByUser?.Deleted ?? true
            },
            Status = result.Status,
            CreatedDate = result.CreatedDate,
            FinishedDate = result.FinishedDate,
            StandardOutput = (result.NVisionLog?.Output).ToStringOutput(),
            StandardOutputTrimmed = (result.NVisionLog?.Output).NeedToTrim(),
            Errors = (result.NVisionLog?.ErrorMessages).ToErrorModelArray(),
            RawErrors = result.NVisionLog?.ErrorMessages,
            FailureReason = result.FailureReason,
            FailureErrorCode = result.ErrorCode
        };
    }
}
