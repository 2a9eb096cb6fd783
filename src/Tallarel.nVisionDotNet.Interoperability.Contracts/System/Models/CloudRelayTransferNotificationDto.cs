/*
 * Extends the Active flag with transfer limit state: whether the limit is reached, percent used,
 * limited speed and renewal date.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class CloudRelayTransferNotificationDto : ConsoleNotificationDto
{
    public required bool LimitReached { get; init; }
    public required int UsedPercent { get; init; }
    public required int LimitedSpeedMbps { get; init; }
    public required DateTime? LimitRenewalDate { get; init; }
}
