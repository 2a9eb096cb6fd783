/*
 * Event payload for successful generation, holding a scheduled flag and an optional last modifier.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.Reports;

public class ReportGenerationSucceededEventDto : IDomainEventDto
{
    public bool IsScheduled { get; set; }
    public UserDto? LastModifiedBy { get; set; }
}
