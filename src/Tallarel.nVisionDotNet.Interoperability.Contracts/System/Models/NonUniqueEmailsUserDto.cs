/*
 * Identifies one such user by email, full name, display name and login.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;

public class NonUniqueEmailsUserDto
{
    public required string Email { get; init; }
    public required string FullName { get; init; }
    public required string DisplayName { get; init; }
    public required string Login { get; init; }    
}
