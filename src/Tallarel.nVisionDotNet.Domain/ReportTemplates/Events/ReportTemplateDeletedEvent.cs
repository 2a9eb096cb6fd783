/*
 * Event raised by ReportTemplate.Delete when a non-predefined template is first soft-deleted,
 * carrying its id, name and Url.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

public class ReportTemplateDeletedEvent : ReportingDomainEvent
{
    public string Url { get; init; }

    /// <summary>
    /// Serializer entry point for stored events.
    /// </summary>
    [JsonConstructor]
    private ReportTemplateDeletedEvent() { }

    public ReportTemplateDeletedEvent(Guid id, string name, string url) : base(EntityType.ReportTemplate, EventName.ReportTemplateDeleted, id, name)
    {
        Url = url;
    }
}
