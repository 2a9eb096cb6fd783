/*
 * Defines the domain event recorded when a report template folder is created; it hands only the
 * folder's id and name to the shared reporting event base.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;

public class ReportTemplateFolderCreatedEvent : ReportingDomainEvent
{
	[System.Text.Json.Serialization.JsonConstructor]
	private ReportTemplateFolderCreatedEvent() { }

	public ReportTemplateFolderCreatedEvent(Guid id, string name)
		: base(EntityType.ReportTemplateFolder, EventName.ReportTemplateFolderCreated, id, name)
	{ }
}
