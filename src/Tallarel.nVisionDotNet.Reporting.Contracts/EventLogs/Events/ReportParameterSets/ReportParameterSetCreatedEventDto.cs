/*
 * Event payload for a created parameter set, carrying a report template id.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportParameterSets;

public class ReportParameterSetCreatedEventDto : IDomainEventDto
{
    public Guid ReportTemplateId { get; init; }
}
