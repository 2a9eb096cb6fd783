/*
 * Low-disk notification that adds a minimum free space in gigabytes and an agents flag.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses.ConsoleNotifications;

public class LowDiskSpaceNotification : ConsoleNotification
{
    public int MinimumFreeSpaceGB { get; set; }
    public bool Agents { get; set; }
}
