/*
 * Returns an execution's raw log output together with a download file name, or null when the
 * execution does not exist or its device is not visible to the caller. The name is taken from the
 * device's friendly name, then its device name, then the execution id. Characters that are not
 * allowed in file names are removed, and the execution's creation time is appended.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Queries;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.App.Executions.Queries;

/// <summary>
///     Provides functionality to retrieve the output of a specific script execution.
/// </summary>
public sealed class GetScriptExecutionOutputByIdQueryHandler
    : IQueryHandler<GetScriptExecutionOutputByIdQuery, ScriptExecutionResultOutput>
{
    private readonly CallContext _callContext;
    private readonly IScriptDbContext _scriptDbContext;

    public GetScriptExecutionOutputByIdQueryHandler(
        IScriptDbContext scriptDbContext,
        CallContext callContext)
    {
        _scriptDbContext = scriptDbContext;
        _callContext = callContext;
    }

    #region IQueryHandler

    /// <inheritdoc />
    public async Task<ScriptExecutionResultOutput?> Handle(
        GetScriptExecutionOutputByIdQuery request,
        CancellationToken cancellationToken)
    {
        var userRemoteAccessDeviceId =
            await _scriptDbContext.GetUserRemoteAccessDeviceIdAsync(_callContext, cancellationToken);

        // Device visibility is applied before the id match, so an execution on a hidden device
        // yields null exactly like an unknown id.
        var scriptExecutionResult = await _scriptDbContext.ScriptExecutionResults
            .IgnoreQueryFilters() // omit deleted script or script category (backward compatibility)
            .AsNoTracking()
            .WhereDeviceVisibleToUser(_scriptDbContext, _callContext, userRemoteAccessDeviceId)
            .Include(x => x.NVisionLog)
            .Include(x => x.Device)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (scriptExecutionResult is null)
        {
            return null;
        }

        // The ?? operator falls through only on null, so an empty friendly name is kept here and
        // is caught later by the blank check.
        var fileName = scriptExecutionResult.Device.FriendlyName
                       ?? scriptExecutionResult.Device.DeviceName
                       ?? scriptExecutionResult.Id.ToString();

        char[] invalidChars = Path.GetInvalidFileNameChars();
        // Control characters and platform-invalid file name characters are removed, then
        // surrounding spaces and trailing dots are cut; for example "Lab/PC 7." becomes "LabPC 7".
        fileName = new string(fileName
                .Where(ch => !char.IsControl(ch) && Array.IndexOf(invalidChars, ch) < 0)
                .ToArray())
            .Trim()
            .TrimEnd('.');

        // A name left empty or blank after cleaning, such as "...", falls back to the execution
        // id.
        if (string.IsNullOrWhiteSpace(fileName))
        {
            fileName = scriptExecutionResult.Id.ToString();
        }

        // A missing log gives an empty output array rather than null; the name ends in the
        // creation time formatted as yyyyMMdd_HHmmss plus ".log".
        return new ScriptExecutionResultOutput
        {
            Output = scriptExecutionResult.NVisionLog?.Output ?? [],
            FileName = $"{fileName}_{scriptExecutionResult.CreatedDate:yyyyMMdd_HHmmss}.log",
        };
    }

    #endregion
}
