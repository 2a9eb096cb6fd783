/*
 * Event raised by ReportTemplate.Rename with the template id and its old and new names.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

public class ReportTemplateNameChangedEvent : ReportingDomainEvent
{
    public string OldName { get; init; }
    public string NewName { get; init; }

    [JsonConstructor]
    private ReportTemplateNameChangedEvent() { }

    /// <summary>
    /// The base event is given newName, so the event names the template as it is after the rename.
    /// </summary>
    public ReportTemplateNameChangedEvent(Guid id, string oldName, string newName) : base(EntityType.ReportTemplate, EventName.ReportTemplateNameChanged, id, newName)
    {
        OldName = oldName;
        NewName = newName;
    }
}
