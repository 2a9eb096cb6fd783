/*
 * Marker payload for a deleted template space; it carries no fields.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportTemplateSpaces;

public class ReportTemplateSpaceDeletedEventDto : IDomainEventDto
{
}
