/*
 * Base for each notification type here, holding only whether it is active.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class ConsoleNotificationDto
{
    public required bool Active { get; init; }
}
