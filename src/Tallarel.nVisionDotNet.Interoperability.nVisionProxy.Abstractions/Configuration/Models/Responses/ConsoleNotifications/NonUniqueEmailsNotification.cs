/*
 * Notification listing users that share an e-mail; the list starts empty rather than null, and
 * every user field defaults to an empty string.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class NonUniqueEmailsNotification : ConsoleNotification
{
    public List<NonUniqueEmailsUser> Users { get; set; } = new List<NonUniqueEmailsUser>();
}

public class NonUniqueEmailsUser
{
    public string Email { get; set; } = string.Empty;
    public string FullName { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
    public string Login { get; set; } = string.Empty;
}
