/*
 * Notification with three independent flags, each false until set, alongside the inherited Active
 * flag.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class OAuth2CheckNotification : ConsoleNotification
{
    public bool ActionEmail { get; set; }
    public bool HDMailer { get; set; }
    public bool SMSAPI { get; set; }
}
