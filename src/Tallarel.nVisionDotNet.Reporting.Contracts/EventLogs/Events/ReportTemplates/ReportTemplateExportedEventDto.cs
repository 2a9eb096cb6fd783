namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;

public class ReportTemplateExportedEventDto : IDomainEventDto
{
  public required string DocumentId { get; init; }

  public required string Format { get; init; }
}
