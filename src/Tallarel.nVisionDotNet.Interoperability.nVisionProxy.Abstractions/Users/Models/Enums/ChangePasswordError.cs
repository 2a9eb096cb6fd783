/*
 * Password change failures: twelve members numbered 0 to 11 in order. Inserting a member shifts
 * every later value.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;

public enum ChangePasswordError
{
    UserNotFound,
    UserDisabled,
    UserNotActive,
    InvalidPassword,
    InvalidNewPasswordRequirements,
    ActiveDirectoryAccount,
    NotAuthenticated,
    InsufficientRights,
    InvalidCurrentPassword,
    WeakPassword,
    InvalidArgument,
    NotWinAuthUser,
}
