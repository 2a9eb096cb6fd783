/*
 * Maps a log row linked to an execution result; with only a private constructor and private
 * setters, EF Core alone fills it. ResultStatus starts at Running, the enum's first value, zero.
 */
namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;

public class ScriptExecutionNVisionLog
{
    // Required by EF Core
    private ScriptExecutionNVisionLog()
    {
    }

    public long NVisionLogId { get; private set; }

    public NVisionLogResultStatus ResultStatus { get; private set; } = NVisionLogResultStatus.Running;
    public byte[]? Output { get; private set; }
    public string? ErrorMessages { get; private set; }

    public DateTime StartedAt { get; private set; }
    public DateTime? CompletedAt { get; private set; }
}

public enum NVisionLogResultStatus
{
    Running,

    Done,

    Cancelled,

    TimedOut
}
