/*
 * Records user groups added to a report template space by their integer ids. UserGroupNames is not
 * set by the constructor and, having a public setter, keeps its initializer until assigned.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;

public class ReportTemplateSpaceUserGroupsAddedEvent : ReportingDomainEvent
{
	public IReadOnlyCollection<int> UserGroupIds { get; init; } = null!;
	public string UserGroupNames { get; set; } = null!;

	[System.Text.Json.Serialization.JsonConstructor]
	private ReportTemplateSpaceUserGroupsAddedEvent() { }

	public ReportTemplateSpaceUserGroupsAddedEvent(Guid id, string name, IReadOnlyCollection<int> userGroupIds)
	 : base(EntityType.ReportTemplateSpace, EventName.ReportTemplateSpaceUserGroupsAdded, id, name)
	{
		UserGroupIds = userGroupIds;
	}
}
