/*
 * Event payload for a restored report template, holding its url, version number, old and new name
 * and description, and the predefined and soft-deleted flags. VersionNumber is required yet may be
 * set to null.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;

public class ReportTemplateRestoredEventDto : IDomainEventDto
{
    public required string Url { get; init; }
    public required int? VersionNumber { get; init; }

    public required string OldName { get; init; }
    public required string NewName { get; init; }
    
    public required string OldDescription { get; init; }
    public required string NewDescription { get; init; }

    public bool IsPredefined { get; init; }
    public bool SoftDeleted { get; init; }
}
