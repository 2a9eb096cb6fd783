/*
 * Event raised when an own or one-time script is created, carrying its category, first version
 * number and name.
 */
namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions.Events;

public class ScriptCreatedEvent : ScriptDomainEvent
{
    protected ScriptCreatedEvent()
    {
    }

    public ScriptCreatedEvent(Guid scriptId) : base(scriptId)
    {
    }

    public Guid CategoryId { get; init; }
    public int VersionNumber { get; init; } 
    public string Name { get; init; } = null!;
}
