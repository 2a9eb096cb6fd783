/*
 * Notification naming a realm and an account e-mail, both empty strings until set.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class CloudRelayOtherAccountNotification : ConsoleNotification
{
    public string RealmId { get; set; } = string.Empty;
    public string AccountEmail { get; set; } = string.Empty;
}
