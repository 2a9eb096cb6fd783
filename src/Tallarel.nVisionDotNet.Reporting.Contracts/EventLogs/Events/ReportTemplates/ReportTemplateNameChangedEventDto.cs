namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;

public class ReportTemplateNameChangedEventDto : IDomainEventDto
{
  public required string OldName { get; init; }
  public required string NewName { get; init; }
}
