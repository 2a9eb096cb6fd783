namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplates;

public class ReportTemplateCreatedEventDto : IDomainEventDto;
