/*
 * Event raised by Script.PublishVersion with the new published version number, the previously
 * published one (null on the first publish), the publishing user and the date.
 */
namespace Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions.Events;

public class ScriptVersionPublishedEvent : ScriptDomainEvent
{
    protected ScriptVersionPublishedEvent()
    {
    }

    public ScriptVersionPublishedEvent(Guid scriptId) : base(scriptId)
    {
    }

    public int VersionNumber { get; init; }

    public int? PreviousPublishedVersionNumber { get; init; }

    public int PublishedByUserId { get; init; }

    public DateTime PublishedDate { get; init; }
}
