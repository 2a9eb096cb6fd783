/*
 * Failure reasons when completing a user's details, including the case where the user is already
 * complemented.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

public enum ComplementUserError
{
    InvalidNewPasswordRequirements,
    UserNotFound,
    UserDisabled,
    UserComplemented,
    ActiveDirectoryAccount,
    EmailAlreadyExists
}
