/*
 * Event raised by ReportTemplateSpace.SetDescription for non-predefined spaces, carrying the space
 * id, the name, and the normalized description before and after the change.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;

public class ReportTemplateSpaceDescriptionChangedEvent : ReportingDomainEvent
{
    public string OldDescription { get; init; }
    public string NewDescription { get; init; }

    [JsonConstructor]
    private ReportTemplateSpaceDescriptionChangedEvent() { }

    public ReportTemplateSpaceDescriptionChangedEvent(Guid id, string name, string? oldDescription, string? newDescription) : base(EntityType.ReportTemplateSpace, EventName.ReportTemplateSpaceDescriptionChanged, id, name)
    {
        // SetDescription publishes before assigning, so this receives the description as it was
        // before the aggregate overwrote it.
        OldDescription = oldDescription;
        NewDescription = newDescription;
    }
}
