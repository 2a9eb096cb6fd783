/*
 * Event raised by ReportTemplateSpace.Create, carrying the new space's id and name.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;

public class ReportTemplateSpaceCreatedEvent : ReportingDomainEvent
{
    /// <summary>
    /// Private parameterless constructor for System.Text.Json, used when stored events are
    /// deserialized.
    /// </summary>
    [JsonConstructor]
    private ReportTemplateSpaceCreatedEvent() { }

    public ReportTemplateSpaceCreatedEvent(Guid id, string name) : base(EntityType.ReportTemplateSpace, EventName.ReportTemplateSpaceCreated, id, name)
    {
    }
}
