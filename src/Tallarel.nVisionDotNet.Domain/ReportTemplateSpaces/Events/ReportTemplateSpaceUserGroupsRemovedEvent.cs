/*
 * Records user groups removed from a report template space, holding the removed ids as given to
 * the constructor. UserGroupNames is not filled by the constructor and is assigned afterwards
 * through its public setter.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;

public class ReportTemplateSpaceUserGroupsRemovedEvent : ReportingDomainEvent
{
	public IReadOnlyCollection<int> UserGroupIds { get; init; } = null!;
	public string UserGroupNames { get; set; } = null!;

	[System.Text.Json.Serialization.JsonConstructor]
	private ReportTemplateSpaceUserGroupsRemovedEvent() { }

	public ReportTemplateSpaceUserGroupsRemovedEvent(Guid id, string name, IReadOnlyCollection<int> userGroupIds)
	 : base(EntityType.ReportTemplateSpace, EventName.ReportTemplateSpaceUserGroupsRemoved, id, name)
	{
		UserGroupIds = userGroupIds;
	}
}
