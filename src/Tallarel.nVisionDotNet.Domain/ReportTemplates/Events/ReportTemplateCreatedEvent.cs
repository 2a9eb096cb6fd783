/*
 * Event raised by ReportTemplate.Create for non-predefined templates only, carrying the id, the
 * name and the template's Url.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

public class ReportTemplateCreatedEvent : ReportingDomainEvent
{
    public string Url { get; init; }

    /// <summary>
    /// Used by System.Text.Json when reading stored events back.
    /// </summary>
    [JsonConstructor]
    private ReportTemplateCreatedEvent() { }

    public ReportTemplateCreatedEvent(Guid id, string name, string url) : base(EntityType.ReportTemplate, EventName.ReportTemplateCreated, id, name)
    {
        Url = url;
    }
}
