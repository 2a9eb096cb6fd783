/*
 * Sync-failure notification that adds a count and a last-read value, which is kept as text and is
 * empty by default.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class ADSyncFailedNotification : ConsoleNotification
{
    public int RefreshCount { get; set; }
    public string LastRead { get; set; } = string.Empty;
}
