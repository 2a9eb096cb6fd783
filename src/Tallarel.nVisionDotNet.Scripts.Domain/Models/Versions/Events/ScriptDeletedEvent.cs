/*
 * Raised by Script.Delete on soft deletion; carries only the script id.
 */
namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions.Events;

public class ScriptDeletedEvent : ScriptDomainEvent
{
    protected ScriptDeletedEvent()
    {
    }

    public ScriptDeletedEvent(Guid scriptId) : base(scriptId)
    {
    }
}
