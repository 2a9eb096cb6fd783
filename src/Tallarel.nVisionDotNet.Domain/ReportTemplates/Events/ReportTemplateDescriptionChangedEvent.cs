/*
 * Event raised by ReportTemplate.SetDescription whenever the normalized description differs,
 * predefined templates included, with the template id, the name, and the old and new descriptions.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

public class ReportTemplateDescriptionChangedEvent : ReportingDomainEvent
{
    public string OldDescription { get; init; }
    public string NewDescription { get; init; }

    [JsonConstructor]
    private ReportTemplateDescriptionChangedEvent() { }

    public ReportTemplateDescriptionChangedEvent(Guid id, string name, string? oldDescription, string? newDescription) : base(EntityType.ReportTemplate, EventName.ReportTemplateDescriptionChanged, id, name)
    {
        // Receives the description as it was before the aggregate overwrote it.
        OldDescription = oldDescription;
        NewDescription = newDescription;
    }
}
