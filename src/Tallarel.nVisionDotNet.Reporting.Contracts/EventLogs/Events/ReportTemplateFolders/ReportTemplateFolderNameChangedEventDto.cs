/*
 * Event payload recording a template folder rename, with old and new names both required.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateFolders;

public class ReportTemplateFolderNameChangedEventDto : IDomainEventDto
{
    public required string OldName { get; init; }
    public required string NewName { get; init; }
}
