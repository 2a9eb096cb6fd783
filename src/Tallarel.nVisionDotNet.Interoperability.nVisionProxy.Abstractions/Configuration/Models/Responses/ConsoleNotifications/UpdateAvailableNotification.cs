/*
 * Update notification with the current version, the new version and a download address; each is an
 * empty string rather than null when not set.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class UpdateAvailableNotification : ConsoleNotification
{
    public string CurrentVersion { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;
    public string DownloadUrl { get; set; } = string.Empty;
}
