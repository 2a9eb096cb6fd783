/*
 * Complement failures: eleven members numbered 0 to 10. default(ComplementUserError) is
 * InvalidNewPasswordRequirements, the first member.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;

public enum ComplementUserError
{
    InvalidNewPasswordRequirements,
    UserNotFound,
    UserDisabled,
    UserComplemented,
    ActiveDirectoryAccount,
    EmailAlreadyExists,
    FullNameRequired,
    UserAlreadyComplemented,
    UserIsNotComplementable,
    UserIsAdmin,
    FullNameAlreadyExists,
}
