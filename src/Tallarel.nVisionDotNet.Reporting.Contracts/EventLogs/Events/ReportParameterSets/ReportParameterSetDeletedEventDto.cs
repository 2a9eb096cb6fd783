/*
 * Marker payload for a deleted parameter set; it carries no fields.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportParameterSets;

public class ReportParameterSetDeletedEventDto : IDomainEventDto;
