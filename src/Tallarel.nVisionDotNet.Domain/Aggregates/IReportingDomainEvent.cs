using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Aggregates;

/// <summary>
/// A Reporting domain event as the event log stores it: the entity it concerns and the event's name.
/// </summary>
public interface IReportingDomainEvent : IDomainEvent<EntityType, EventName>
{
}
