/*
 * Asks for group information about the user with this id.
 */
using Tallarel.Core.Domain;

namespace Tallarel.HelpDesk.Domain.Query.Users;

public class GetUserGroupsOfUserQuery : IQuery<UserGroupsOfUserInfo>
{
    public int UserId { get; set; }
}
