using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

/// <summary>
/// Legacy event kept only so that historical event log entries that were already stored as "ReportTemplateGenerated" can still be deserialized.
/// No longer raised by the application.
/// </summary>
[Obsolete("This event is no longer used. Kept only so historical event log entries can still be deserialized. Superseded by ReportTemplateDataFetchedEvent.")]
public class ReportTemplateGeneratedEvent : ReportingDomainEvent
{
    public string? DocumentId { get; init; }
    public object? Parameters { get; init; }

    [JsonConstructor]
    private ReportTemplateGeneratedEvent() { }

    public ReportTemplateGeneratedEvent(Guid id, string name, string? documentId, object? parameters) : base(EntityType.ReportTemplate, EventName.ReportTemplateGenerated, id, name)
    {
        DocumentId = documentId;
        Parameters = parameters;
    }
}
