namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;

public class ReportTemplateMovedEventDto : IDomainEventDto
{
  public required string OldFolderName { get; init; }

  public required string NewFolderName { get; init; }
}
