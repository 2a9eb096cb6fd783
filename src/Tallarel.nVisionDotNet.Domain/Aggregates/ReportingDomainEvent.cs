/*
 * Event base for the reporting domain that fixes the generic entity-type and event-name types of
 * DomainEvent to the EntityType and EventName enums used throughout reporting.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Aggregates;

public class ReportingDomainEvent : DomainEvent<EntityType, EventName>, IReportingDomainEvent
{
	public ReportingDomainEvent()
	{
	}

	public ReportingDomainEvent(EntityType entityType, EventName name, Guid entityId, string? entityName = null)
		: base(entityType, name, entityId, entityName)
	{
	}
}
