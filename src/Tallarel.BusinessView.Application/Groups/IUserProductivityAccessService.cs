/*
 * Declares the access checks that decide whether one user may see another user's or a group's
 * productivity, plus helpers that mark groups with access and list the users a given user can
 * reach.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Application.Groups
{
    public interface IUserProductivityAccessService
    {
        bool HasUserAccessToAnotherUsersProductivity(User userRequester, int userId);
        bool HasUserAccessToOtherUsersProductivity(User user);
        bool HasUserAccessToGroup(User userRequester, int groupId);
        IList<SimpleGroupWithAccess> GetUserGroupsWithAccess(User userRequester, IEnumerable<UserGroup> groups);
        IQueryable<User> GetUsersAccessibleBy(int userId);
    }
}
