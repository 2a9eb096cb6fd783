/*
 * Reset outcome: a token that may be null and a user id that is 0 when unset.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models;

public class ResetPasswordResult
{
    public string? PasswordResetToken { get; set; }
    public int UserId { get; set; }
}
