/*
 * Four chat permission levels, Full, OnlySupport, Denied and AnyUser, with implicit values 0 to 3.
 */
namespace Tallarel.Core.Domain.Model.Users;

public enum ChatPermission
{
    Full,
    OnlySupport,
    Denied, AnyUser
}
