namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;

public class ReportTemplateGeneratedEventDto : IDomainEventDto
{
  public required string DocumentId { get; init; }

  public required object Parameters { get; init; }
}
