/*
 * Pairs a user id with a user group id; declares no key.
 */
namespace Tallarel.nVisionDotNet.Domain.Users;

public class UserAllGroup
{
    public int UserId { get; set; }
    public int UserGroupId { get; set; }
}
