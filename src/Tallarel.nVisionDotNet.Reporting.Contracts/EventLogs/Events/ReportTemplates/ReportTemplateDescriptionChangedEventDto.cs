namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;

public class ReportTemplateDescriptionChangedEventDto : IDomainEventDto
{
  public required string OldDescription { get; init; }

  public required string NewDescription { get; init; }
}
