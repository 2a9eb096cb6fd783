/*
 * Password change for one user; the old password, the new password and a session id are all
 * required, and the request has no session-token base.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

public class ChangePasswordRequest
{
    public required int UserId { get; init; }

    public required string OldPassword { get; init; }
    public required string NewPassword { get; init; }

    public required string SessionId { get; init; }
}
