/*
 * Event payload for a space description change; both descriptions are required non-nullable
 * strings, unlike the nullable schedule version.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateSpaces;

public class ReportTemplateSpaceDescriptionChangedEventDto : IDomainEventDto
{
    public required string OldDescription { get; init; }
    public required string NewDescription { get; init; }
}
