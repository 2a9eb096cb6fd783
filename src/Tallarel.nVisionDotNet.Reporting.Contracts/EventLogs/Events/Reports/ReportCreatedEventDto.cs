/*
 * Event payload for a created report, carrying a report template id.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.Reports;

public class ReportCreatedEventDto : IDomainEventDto
{
    public Guid ReportTemplateId { get; init; }
}
