/*
 * Defines the domain event for deleting a report template folder, passing the folder's id and name
 * to the shared reporting event base.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;

public class ReportTemplateFolderDeletedEvent : ReportingDomainEvent
{
	[System.Text.Json.Serialization.JsonConstructor]
	private ReportTemplateFolderDeletedEvent() { }

	public ReportTemplateFolderDeletedEvent(Guid id, string name)
	 : base(EntityType.ReportTemplateFolder, EventName.ReportTemplateFolderDeleted, id, name)
	{ }
}
