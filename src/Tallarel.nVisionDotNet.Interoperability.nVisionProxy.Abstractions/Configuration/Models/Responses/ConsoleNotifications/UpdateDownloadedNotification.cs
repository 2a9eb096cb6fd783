/*
 * Downloaded-update notification naming the version and setup file, both empty strings by default.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class UpdateDownloadedNotification : ConsoleNotification
{
    public string Version { get; set; } = string.Empty;
    public string SetupFile { get; set; } = string.Empty;
}
