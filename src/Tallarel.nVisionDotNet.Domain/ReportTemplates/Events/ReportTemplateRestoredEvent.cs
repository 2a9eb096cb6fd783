/*
 * Event raised by ReportTemplate.RestorePredefined when a custom or soft-deleted template is
 * brought back as predefined. It records the name and description before and after.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

public class ReportTemplateRestoredEvent : ReportingDomainEvent
{
    public string Url { get; init; }
    /// <summary>
    /// Null unless the layout changed; otherwise it is the number of the newly appended version.
    /// </summary>
    public int? VersionNumber { get; init; }
    public string OldName { get; init; }
    public string NewName { get; init; }
    public string? OldDescription { get; init; }
    public string? NewDescription { get; init; }
    /// <summary>
    /// Both flags hold the state before the restore, e.g. IsPredefined false and SoftDeleted true
    /// for a deleted custom copy.
    /// </summary>
    public bool IsPredefined { get; init; }
    public bool SoftDeleted { get; init; }

    [JsonConstructor]
    private ReportTemplateRestoredEvent() { }

    public ReportTemplateRestoredEvent(Guid id, string url, int? versionNumber, string oldName, string newName,
        string? oldDescription, string? newDescription, bool isPredefined, bool softDeleted) : base(EntityType.ReportTemplate, EventName.ReportTemplateRestored, id, newName)
    {
        Url = url;
        VersionNumber = versionNumber;
        OldName = oldName;
        NewName = newName;
        OldDescription = oldDescription;
        NewDescription = newDescription;
        IsPredefined = isPredefined;
        SoftDeleted = softDeleted;
    }
}
