
namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users;

/// <summary>
/// Error codes related to users
/// </summary>
public enum UserErrorCode
{
    /// <summary>
    /// User account is disabled
    /// <para/> Http Status code: 403 - Forbidden
    /// <para/> Problem Details title: User account is disabled
    /// </summary>
    UserDisabled,

    /// <summary>
    /// User is complemented - can not modify its Email address
    /// <para/> Http Status code: 400 - Bad Request
    /// <para/> Problem Details title: User is complemented
    /// <para/> Problem Details details: This user has a corresponding Active Directory object
    /// </summary>
    UserComplemented,

    /// <summary>
    /// User is associated with Active Directory account - could not add to RIGHT_USER
    /// <para/> Http Status code: 409 - Conflicts
    /// <para/> Problem Details title: Already exists
    /// <para/> Problem Details details: This user has a corresponding Active Directory object
    /// </summary>
    ActiveDirectoryAccount,

    /// <summary>
    /// Email address already exists
    /// <para/> Problem details: <seealso cref="UserModifyError"/>
    /// </summary>
    EmailAlreadyExists,

    /// <summary>
    /// User is not in Active state 
    /// </summary>
    UserNotActive,
    AlreadyExists,
    InsufficientRights,
    InvalidCurrentPassword,
    WeakPassword,
    InvalidToken,
    TooManyPasswordResetTokenRequestsInLastHours,
    UserIsAdmin,
    UserIsNotComplementable,
    FullNameAlreadyExists,
}
