/*
 * Records one run of a script version on one device, from Pending through Running to an end state.
 * An internal factory snapshots the version's number and owner script id, then Start,
 * AssignNVisionLogId and SaveResult move Status as the run proceeds. MarkAsFailedToStart covers
 * runs that never begin, and ReRun resets the same record to Pending. Reported outcomes use a
 * second status enum that SaveResult maps onto ScriptExecutionStatus.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;

public class ScriptExecutionResult : Entity<Guid>, ICreationAudited
{
    private ScriptExecutionResult(
        ScriptVersion scriptVersion,
        int deviceId,
        int? userId,
        DateTime createDate,
        Guid executionGroupId,
        bool hideFromList)
    {
        Id = Guid.NewGuid();
        ScriptVersion = scriptVersion;
        // Number and owner id are copied into their own properties, so a result loaded without its
        // ScriptVersion navigation still carries them.
        ScriptVersionNumber = scriptVersion.Number;
        ScriptId = scriptVersion.OwnerScriptId;
        DeviceId = deviceId;
        CreatedBy = userId;
        CreatedDate = createDate;
        // Every new result starts Pending; Start is what moves it to Running.
        Status = ScriptExecutionStatus.Pending;
        ExecutionGroupId = executionGroupId;
        HideFromList = hideFromList;
    }

    // Required by EF Core
    private ScriptExecutionResult()
    {
    }

    public Guid ScriptId { get; private set; }
    public int ScriptVersionNumber { get; private set; }
    public int DeviceId { get; private set; }
    public int? CreatedBy { get; private set; }
    public DateTime CreatedDate { get; private set; }
    public DateTime? FinishedDate { get; private set; }
    public ScriptExecutionStatus Status { get; private set; }
    public string? FailureReason { get; private set; }
    public ScriptExecutionErrorCode? ErrorCode { get; private set; }
    public Guid ExecutionGroupId { get; private set; }
    public long? NVisionLogId { get; private set; }
    public bool HideFromList { get; private set; }

    public ScriptVersion? ScriptVersion { get; private set; }
    public Device? Device { get; private set; }
    public User? CreatedByUser { get; private set; }
    public ScriptExecutionNVisionLog? NVisionLog { get; private set; }

    internal static ScriptExecutionResult Create(
        ScriptVersion scriptVersion,
        int deviceId,
        int? userId,
        DateTime createDate,
        Guid executionGroupId,
        bool hideFromList)
    {
        return new ScriptExecutionResult(scriptVersion, deviceId, userId, createDate, executionGroupId, hideFromList);
    }

    internal void Start()
    {
        Status = ScriptExecutionStatus.Running;
    }

    public void AssignNVisionLogId(long logId, ScriptExecutionStatus runScriptStatus, ScriptExecutionErrorCode? errorCode, string? failureReason)
    {
        // Status is overwritten with whatever the caller passes, along with the error code and
        // reason; FinishedDate is not touched.
        NVisionLogId = logId;
        Status = runScriptStatus;
        ErrorCode = errorCode;
        FailureReason = failureReason;
    }

    public void SaveResult(ScriptResultExecutionStatus? status, DateTime? finishedDate)
    {
        if (status.HasValue)
        {
            // The switch translates names, for example TimedOut to Timeout; finishedDate is stored
            // as given, even if null.
            Status = status.Value switch
            {
                ScriptResultExecutionStatus.Succeeded => ScriptExecutionStatus.Succeeded,
                ScriptResultExecutionStatus.Failed => ScriptExecutionStatus.Failed,
                ScriptResultExecutionStatus.Cancelled => ScriptExecutionStatus.Cancelled,
                ScriptResultExecutionStatus.TimedOut => ScriptExecutionStatus.Timeout,
                _ => throw new ArgumentOutOfRangeException(nameof(status), "Invalid execution result status.")
            };

            FinishedDate = finishedDate;
        }
        else
        {
            // A null status means no final outcome yet: the result reverts to Running and drops
            // FinishedDate, ignoring any date passed.
            Status = ScriptExecutionStatus.Running;
            FinishedDate = null;
        }
    }

    public void MarkAsFailedToStart(string? reason)
    {
        // FinishedDate and ErrorCode keep whatever values they had.
        Status = ScriptExecutionStatus.Failed;
        FailureReason = reason;
    }

    public void ReRun(DateTime reRunDate)
    {
        // Keeps Id, device, creator, version and ExecutionGroupId, but takes the rerun time as
        // CreatedDate and clears every outcome field, so the record reads like a fresh Pending
        // run.
        CreatedDate = reRunDate;
        Status = ScriptExecutionStatus.Pending;
        NVisionLogId = null;
        FinishedDate = null;
        FailureReason = null;
        ErrorCode = null;
    }
}

public enum ScriptExecutionStatus
{
    Pending,
    Running,
    Succeeded,
    Failed,
    Cancelled,
    Timeout
}

/// <summary>
/// Numbering differs from ScriptExecutionStatus (Succeeded is 0 here, 2 there), so values cannot be
/// cast across; SaveResult's switch converts them.
/// </summary>
public enum ScriptResultExecutionStatus
{
    Succeeded,
    Failed,
    Cancelled,
    TimedOut
}

public enum ScriptExecutionErrorCode
{
    DbConnectionProblem,
    AgentSystemProblem,
    AgentConnectionProblem,
    OsNoSupported
}
