/*
 * Adds three independent flags, ActionEmail, HDMailer and SMSAPI, to the inherited Active flag.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class OAuth2CheckNotificationDto : ConsoleNotificationDto
{
    public required bool ActionEmail { get; init; }
    public required bool HDMailer { get; init; }
    public required bool SMSAPI { get; init; }
}
