/*
 * Lists the users behind a non-unique email warning, alongside the inherited Active flag.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class NonUniqueEmailsNotificationDto : ConsoleNotificationDto
{
    public required List<NonUniqueEmailsUserDto> Users { get; init; }
}
