/*
 * Support-expiry notification that adds a day count, 0 until set.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class SupportExpiresSoonNotification : ConsoleNotification
{
    public int DaysLeft { get; set; }
}
