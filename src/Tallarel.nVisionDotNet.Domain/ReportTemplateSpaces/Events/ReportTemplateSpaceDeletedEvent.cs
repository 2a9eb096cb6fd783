/*
 * Event tagged as a report template space deletion, carrying only the space's id and name.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;

public class ReportTemplateSpaceDeletedEvent : ReportingDomainEvent
{
    /// <summary>
    /// Private parameterless constructor for System.Text.Json when reading stored events back.
    /// </summary>
    [JsonConstructor]
    private ReportTemplateSpaceDeletedEvent() { }

    public ReportTemplateSpaceDeletedEvent(Guid id, string name) : base(EntityType.ReportTemplateSpace, EventName.ReportTemplateSpaceDeleted, id, name)
    {
    }
}
