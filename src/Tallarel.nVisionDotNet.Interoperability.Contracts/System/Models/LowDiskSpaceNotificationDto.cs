/*
 * Adds a minimum free-space threshold in gigabytes and an Agents flag to Active.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class LowDiskSpaceNotificationDto : ConsoleNotificationDto
{
    public required int MinimumFreeSpaceGB { get; init; }
    public required bool Agents { get; init; }
}
