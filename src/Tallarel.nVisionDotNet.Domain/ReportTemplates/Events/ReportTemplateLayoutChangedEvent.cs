/*
 * Event raised by ReportTemplate.SetLayout when a non-predefined template gets a byte-different
 * layout. It records the id, name, Url and the number of the version being appended.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

public class ReportTemplateLayoutChangedEvent : ReportingDomainEvent
{
    public string Url { get; init; }
    /// <summary>
    /// The same number SetLayout stores on the new version.
    /// </summary>
    public int VersionNumber { get; init; }

    [JsonConstructor]
    private ReportTemplateLayoutChangedEvent() { }

    public ReportTemplateLayoutChangedEvent(Guid id, string name, string url, int versionNumber) : base(EntityType.ReportTemplate, EventName.ReportTemplateLayoutChanged, id, name)
    {
        Url = url;
        VersionNumber = versionNumber;
    }
}
