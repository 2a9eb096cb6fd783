using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.Users.Groups
{
    /// <summary>
    /// Reads the dashboard's local copy of the nVision user groups; deleted groups are not found.
    /// </summary>
    public interface ILocalUserGroupRepository : IReadingRepository<int, UserGroup>, IReadingAllRepository<int, UserGroup>
    {
        bool TryGet(int userGroupId, out UserGroup userGroup);
    }
}
