/*
 * Event tagged as fetching report template data, recording the template id and name, plus an
 * optional document id and an untyped parameters object.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

public class ReportTemplateDataFetchedEvent : ReportingDomainEvent
{
    public string? DocumentId { get; init; }
    /// <summary>
    /// Declared as object, so System.Text.Json reads it back as a JsonElement rather than as the
    /// type the raiser passed.
    /// </summary>
    public object? Parameters { get; init; }

    [JsonConstructor]
    private ReportTemplateDataFetchedEvent() { }

    public ReportTemplateDataFetchedEvent(Guid id, string name, string? documentId, object? parameters) : base(EntityType.ReportTemplate, EventName.ReportTemplateDataFetched, id, name)
    {
        DocumentId = documentId;
        Parameters = parameters;
    }
}
