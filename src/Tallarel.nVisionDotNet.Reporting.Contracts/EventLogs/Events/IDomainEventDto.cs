namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events;

/// <summary>
/// The payload of an event log entry: one DTO per Reporting domain event.
/// </summary>
public interface IDomainEventDto
{
}
