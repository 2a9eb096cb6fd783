/*
 * Event payload recording a parameter set rename, with old and new names both required.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportParameterSets;

public class ReportParameterSetNameChangedEventDto : IDomainEventDto
{
    public required string OldName { get; init; }
    public required string NewName { get; init; }
}
