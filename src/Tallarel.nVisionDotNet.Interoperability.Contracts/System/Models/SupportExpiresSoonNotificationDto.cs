/*
 * Adds the number of days left to the inherited Active flag.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class SupportExpiresSoonNotificationDto : ConsoleNotificationDto
{
    public required int DaysLeft { get; init; }
}
