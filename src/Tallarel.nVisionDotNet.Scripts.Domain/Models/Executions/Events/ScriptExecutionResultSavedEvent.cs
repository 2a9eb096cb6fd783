/*
 * Event data for a saved execution result. The constructor hands only scriptId to
 * ScriptDomainEvent, so every property here, including its own ScriptId, stays at its default
 * until an object initializer sets it.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions.Events;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions.Events;

public class ScriptExecutionResultSavedEvent : ScriptDomainEvent
{
    protected ScriptExecutionResultSavedEvent()
    {
    }

    public ScriptExecutionResultSavedEvent(Guid scriptId) : base(scriptId)
    {
    }

    public Guid ScriptExecutionResultId { get; init; }

    public Guid ScriptId { get; init; }

    public int VersionNumber { get; init; }

    public int DeviceId { get; init; }

    public int? UserId { get; init; }

    public DateTime? FinishedDate { get; init; }

    public ScriptExecutionStatus Status { get; init; }
}
