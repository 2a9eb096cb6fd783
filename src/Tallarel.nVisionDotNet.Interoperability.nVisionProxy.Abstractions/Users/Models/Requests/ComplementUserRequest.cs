/*
 * Supplies a name, an e-mail and a new password twice for one user; nothing here checks that the
 * two copies match.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;

public class ComplementUserRequest
{
    public required int UserId { get; init; }

    public required string FullName { get; init; }
    public required string Email { get; init; }
    public required string NewPassword { get; init; }
    public required string ReNewPassword { get; init; }
}
