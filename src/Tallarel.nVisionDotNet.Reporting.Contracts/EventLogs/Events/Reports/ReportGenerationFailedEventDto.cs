/*
 * Event payload for a failed generation, holding only an optional message text with no error code
 * field, plus a scheduled flag and a last modifier.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.Reports;

public class ReportGenerationFailedEventDto : IDomainEventDto
{
    public string? ErrorMessage { get; init; }
    public bool IsScheduled { get; set; }
    public UserDto? LastModifiedBy { get; set; }
}
