/*
 * Answers user queries by delegating to the local user repository, and asks the remote module only
 * for the super administrator's id. The explicit interface GetUsers adds eager loading of
 * OngoingAbsence, and both public GetUsers overloads start from it, narrowing the query with each
 * filter's expression and, when one is given, ordering it. GetReplacementUser follows the chain of
 * absences from a user read with deleted users included.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Users
{
    internal class UserService : IUserService
    {
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IUserRemoteModule _remote;

        public UserService(IUserRemoteModule remote,
            ILocalUserRepository localUserRepository)
        {
            _remote = remote;
            _localUserRepository = localUserRepository;
        }

        public User Get(int id)
        {
            return _localUserRepository.Get(id);
        }

        public User GetWithDeleted(int id)
        {
            return _localUserRepository.GetWithDeleted(id);
        }

        public User GetReplacementUser(int replacementUserId)
        {
            // Starting from GetWithDeleted lets a deleted user still resolve its replacement; the
            // chain walk itself is in UserServiceExtensions.GetReplacementUser.
            return GetWithDeleted(replacementUserId).GetReplacementUser();
        }

        public IQueryable<User> GetUsersWithDeleted()
        {
            return _localUserRepository.GetAllWithDeleted();
        }

        IQueryable<User> IUserService.GetUsers()
        {
            return _localUserRepository.GetAll()
                .Include(u => u.OngoingAbsence);
        }

        public IQueryable<User> GetUsers(IEnumerable<IFilter<User>> filters)
        {
            // The cast calls the explicit interface member, so filtered results also carry
            // OngoingAbsence.
            var users = ((IUserService) this).GetUsers();

            // Filters are applied as successive Where calls, so a user must match all of them; an
            // empty list returns the unfiltered query.
            return filters.Aggregate(users,
                (current, filter) => current.Where(filter.Filter));
        }

        public IQueryable<User> GetUsers(IEnumerable<IFilter<User>> filters,
            IOrder<User> ordering)
        {
            var users = ((IUserService) this).GetUsers();

            users = filters.Aggregate(users,
                (current, filter) => current.Where(filter.Filter));

            // A null ordering leaves the query without any further sorting.
            if (ordering != null)
            {
                users = ordering.Order(users);
            }

            return users;
        }

        public IQueryable<User> GetUsersByRole(UserRoleHd userRoleHd)
        {
            return _localUserRepository.GetByRole(userRoleHd);
        }

        public bool TryGetUser(int id, out User user)
        {
            return _localUserRepository.TryGet(id, out user);
        }

        public int GetSuperAdminId()
        {
            // This is the only call in the class that goes through the remote module.
            return _remote.GetSuperadminId();
        }
    }
}
