/*
 * Adds a realm id and an account email to the inherited Active flag.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class CloudRelayOtherAccountNotificationDto : ConsoleNotificationDto
{
    public required string RealmId { get; init; }
    public required string AccountEmail { get; init; }
}
