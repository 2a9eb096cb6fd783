/*
 * Repository contract for user groups, combining add, read, read-all, update through a
 * UserGroupUpdater, filtered and ordered reads, and removal by int key.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Users.Groups
{
    public interface ILocalUserGroupRepository : IAddingRepository<int, UserGroup>,
        IReadingRepository<int, UserGroup>,
        IReadingAllRepository<int, UserGroup>,
        IUpdatingRepository<int, UserGroup, UserGroupUpdater>,
        IReadingWithFiltersAndOrderingRepository<int, UserGroup>,
        IRemovingRepository<int>
    {
        /// <summary>
        /// Try-pattern lookup: returns whether a group with this id was found and passes it out.
        /// </summary>
        bool TryGet(int userGroupId, out UserGroup userGroup);
    }
}
