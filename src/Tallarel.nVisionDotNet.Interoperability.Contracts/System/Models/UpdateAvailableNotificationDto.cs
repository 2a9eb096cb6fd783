/*
 * Pairs the current and offered version strings with a download URL, alongside Active.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class UpdateAvailableNotificationDto: ConsoleNotificationDto
{
    public required string CurrentVersion { get; init; }
    public required string Version { get; init; }
    public required string DownloadUrl { get; init; }
}
