/*
 * Transfer notification whose limit flag, used percent and speed default to false and 0; the
 * renewal date stays null when absent.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class CloudRelayTransferNotification : ConsoleNotification
{
    public bool LimitReached { get; set; }
    public int UsedPercent { get; set; }
    public int LimitedSpeedMbps { get; set; }
    public DateTime? LimitRenewalDate { get; set; }
}
