/*
 * Event payload for a successful delivery, holding the required email addresses, a scheduled flag
 * and an optional last modifier.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.Reports;

public class ReportDeliverySucceededEventDto : IDomainEventDto
{
    public required IReadOnlyCollection<string> EmailAddresses { get; init; }
    public bool IsScheduled { get; set; }
    public UserDto? LastModifiedBy { get; set; }
}
