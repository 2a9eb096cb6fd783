/*
 * Event payload for a downloaded report file, holding a scheduled flag and an optional last
 * modifier.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.Reports;

public class ReportFileDownloadedEventDto : IDomainEventDto
{
    public bool IsScheduled { get; set; }
    public UserDto? LastModifiedBy { get; set; }
}
