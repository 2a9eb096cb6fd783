/*
 * Event tagged as a report template export. It records the template id and name, the exported
 * document's id, and the export format as a string.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

public class ReportTemplateExportedEvent : ReportingDomainEvent
{
    public string DocumentId { get; init; }
    public string Format { get; init; }

    /// <summary>
    /// Used when deserializing stored events.
    /// </summary>
    [JsonConstructor]
    private ReportTemplateExportedEvent() { }

    public ReportTemplateExportedEvent(Guid id, string name, string documentId, string format) : base(EntityType.ReportTemplate, EventName.ReportTemplateExported, id, name)
    {
        DocumentId = documentId;
        Format = format;
    }
}
