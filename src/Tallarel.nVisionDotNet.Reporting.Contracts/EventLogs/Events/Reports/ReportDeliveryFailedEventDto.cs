/*
 * Event payload for a failed delivery, holding an optional message and optional
 * ReportDeliveryErrorCode, the required target email addresses, whether the report was scheduled,
 * and an optional last modifier.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.Reports;

public class ReportDeliveryFailedEventDto : IDomainEventDto
{
    public string? ErrorMessage { get; init; }
    public ReportDeliveryErrorCode? ErrorCode { get; init; }
    public required IReadOnlyCollection<string> EmailAddresses { get; init; }
    public bool IsScheduled { get; set; }
    public UserDto? LastModifiedBy { get; set; }
}
