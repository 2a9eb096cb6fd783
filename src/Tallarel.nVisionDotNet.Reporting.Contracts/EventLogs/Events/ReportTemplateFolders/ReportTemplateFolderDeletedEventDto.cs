/*
 * Marker payload for a deleted template folder; it carries no fields.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateFolders;

public class ReportTemplateFolderDeletedEventDto : IDomainEventDto;
