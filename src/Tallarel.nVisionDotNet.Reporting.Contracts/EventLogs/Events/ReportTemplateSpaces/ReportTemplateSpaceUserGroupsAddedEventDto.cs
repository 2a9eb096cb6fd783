/*
 * Event payload naming the user groups added to a space as one string, not a collection.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateSpaces;

public class ReportTemplateSpaceUserGroupsAddedEventDto : IDomainEventDto
{
    public required string UserGroupNames { get; init; }
}
