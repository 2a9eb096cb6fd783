/*
 * Marker payload for changed parameter set parameters; it carries no fields.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportParameterSets;

public class ReportParameterSetParametersChangedEventDto : IDomainEventDto;
