/*
 * Marker payload for a created template folder; it carries no fields.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateFolders;

public class ReportTemplateFolderCreatedEventDto : IDomainEventDto;
