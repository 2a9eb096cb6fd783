namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;

public class ReportTemplateLayoutChangedEventDto : IDomainEventDto
{
  public required int VersionNumber { get; init; }
}
