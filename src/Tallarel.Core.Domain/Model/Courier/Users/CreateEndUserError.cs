/*
 * Defines one enum of error codes for a failed end-user registration, with no behaviour attached.
 */
namespace Tallarel.Core.Domain.Model.Courier.Users;

/// <summary>
/// Reasons self-registration fails.
/// </summary>
public enum CreateEndUserError
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering them
    /// changes their numbers.
    /// </summary>
    UserAlreadyExists,
    InvalidPassword,
    InvalidEmail,
    RegisteringUsersDisabled,
    TokenNotFound,
    InvalidToken,
    NotUniqueEmail,
    ForbiddenCreateEndUser
}
