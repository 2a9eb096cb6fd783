/*
 * Event raised by Script.Update with old and new values for category, name, description and
 * content; each PropertyUpdated is null when that property did not change.
 */
using Tallarel.nVisionDotNet.Common.Domain.Updates;

namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions.Events;

public class ScriptUpdatedEvent : ScriptDomainEvent
{
    protected ScriptUpdatedEvent()
    {
    }

    public ScriptUpdatedEvent(Guid scriptId) : base(scriptId)
    {
    }

    public int VersionNumber { get; init; }

    public PropertyUpdated<Guid>? CategoryId { get; init; }

    public PropertyUpdated<string>? Name { get; init; }

    public PropertyUpdated<string>? Description { get; init; }

    public PropertyUpdated<string>? Content { get; init; }
}
