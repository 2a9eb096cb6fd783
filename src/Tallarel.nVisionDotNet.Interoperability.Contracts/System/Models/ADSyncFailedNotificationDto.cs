/*
 * Adds last-read text and a refresh count to the inherited Active flag.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class ADSyncFailedNotificationDto : ConsoleNotificationDto
{
    public required string LastRead { get; init; }
    public required int RefreshCount { get; init; }
}
