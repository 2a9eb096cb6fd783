/*
 * Adapts the local user repository to IUserService, passing Get straight through and building the
 * group membership query on top of GetAll.
 */
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.Domain.Interface.Users;
using System.Linq;

namespace Tallarel.SecurityDashboard.Users.RemoteModuleAdapters
{
    public class UserService : IUserService
    {
        private readonly ILocalUserRepository _localUserRepository;

        public UserService(ILocalUserRepository localUserRepository)
        {
            _localUserRepository = localUserRepository;
        }

        public User Get(int id)
        {
            return _localUserRepository.Get(id);
        }

        public IQueryable<User> GetUsersInGroup(int idGroup)
        {
            // Drops deleted and merged users, then keeps those with any AllGroups entry whose
            // UserGroupId equals idGroup. The query runs only when it is enumerated.
            return _localUserRepository.GetAll()
                .Where(u => !u.Deleted && !u.Merged)
                .Where(u => u.AllGroups.Any(g => g.UserGroupId == idGroup));
        }

    }
}
