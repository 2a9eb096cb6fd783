/*
 * Reset request identifying a user by one string, either a user name or an e-mail.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

public class ResetPasswordRequest
{
    public required string UserNameOrEmail { get; init; }
}
