/*
 * End-user creation failures: eight members numbered 0 to 7 in declaration order.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;

public enum CreateEndUserError
{
    UserAlreadyExists,
    InvalidPassword,
    InvalidEmail,
    RegisteringUsersDisabled,
    InvalidArgument,
    FsUserNotFound,
    OperatorAlreadyExists,
    InsufficientRights,
}
