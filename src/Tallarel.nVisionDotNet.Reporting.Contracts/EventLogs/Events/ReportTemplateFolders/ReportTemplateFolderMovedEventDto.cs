/*
 * Event payload for a folder move, recording the names of the space and the parent folder before
 * and after the move; all four are required.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateFolders;

public class ReportTemplateFolderMovedEventDto : IDomainEventDto
{
    public required string OldSpaceName { get; init; }
    public required string NewSpaceName { get; init; }

    public required string OldParentName { get; init; }
    public required string NewParentName { get; init; }
}
