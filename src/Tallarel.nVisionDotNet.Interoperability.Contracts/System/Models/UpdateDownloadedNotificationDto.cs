/*
 * Adds the downloaded version and its setup file to Active.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class UpdateDownloadedNotificationDto : ConsoleNotificationDto
{
    public required string Version { get; init; }
    public required string SetupFile { get; init; }
}
