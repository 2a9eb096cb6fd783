/*
 * Event payload for a deleted schedule, holding the template name and an optional creator that may
 * be null.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;

public class ReportScheduleDeletedEventDto : IDomainEventDto
{
    public required string ReportTemplateName { get; init; }
    public UserDto? CreatedBy { get; set; }
}
