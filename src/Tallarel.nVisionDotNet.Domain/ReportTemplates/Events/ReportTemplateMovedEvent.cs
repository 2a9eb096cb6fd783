using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;
using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;

/// <summary>
/// Carries both ids and names so the log can show old to new folder.
/// </summary>
public class ReportTemplateMovedEvent : ReportingDomainEvent
{
    public Guid OldFolderId { get; init; }
    /// <summary>
    /// Non-Init, so the MovedEvent can be enriched after creation<br/>
    /// This allows for a better "old value to new value" event log
    /// </summary>
    public string? OldFolderName { get; set; }
    public Guid NewFolderId { get; init; }
    public string NewFolderName { get; init; }

    [JsonConstructor]
    private ReportTemplateMovedEvent() { }

    /// <summary>
    /// OldFolderName is not set here and stays null until enriched.
    /// </summary>
    public ReportTemplateMovedEvent(Guid id, string name, Guid oldFolderId, Guid newFolderId, string newFolderName) : base(EntityType.ReportTemplate, EventName.ReportTemplateMoved, id, name)
    {
        OldFolderId = oldFolderId;
        NewFolderId = newFolderId;
        NewFolderName = newFolderName;
    }
}
