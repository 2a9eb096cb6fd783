/*
 * Event data for an execution that has started. As with the saved-result event, only scriptId
 * reaches the base constructor, so each listed property must be filled by an object initializer.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions.Events;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions.Events;

public class ScriptExecutionStartedEvent : ScriptDomainEvent
{
    protected ScriptExecutionStartedEvent()
    {
    }

    public ScriptExecutionStartedEvent(Guid scriptId) : base(scriptId)
    {
    }

    public Guid ScriptExecutionResultId { get; init; }

    public Guid ScriptId { get; init; }

    public int ScriptVersionNumber { get; init; }

    public int DeviceId { get; init; }

    public int? UserId { get; init; }

    public DateTime StartedDate { get; init; }
}
