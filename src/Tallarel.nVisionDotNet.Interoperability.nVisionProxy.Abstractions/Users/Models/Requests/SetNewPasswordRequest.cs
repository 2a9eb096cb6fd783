/*
 * Sets a new password, which requires the reset token alongside it.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

public class SetNewPasswordRequest
{
    public required string PasswordResetToken { get; init; }
    public required string NewPassword { get; init; }
}
