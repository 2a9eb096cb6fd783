/*
 * Reads users from the local user context and hides deleted and merged records. Get builds on
 * GetAll, so a deleted or merged user counts as not found.
 */
using System.Linq;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Domain.Interface.Users;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.App.Service.Users
{
    public class LocalUserRepository : ILocalUserRepository
    {
        private readonly ILocalUserContext _localUserContext;

        public LocalUserRepository(ILocalUserContext localUserContext)
        {
            this._localUserContext = localUserContext;
        }

        public User Get(int userId)
        {
            // SingleOrDefault throws if more than one visible user has this id, rather than
            // returning null.
            User user = GetAll().SingleOrDefault(u => u.Id == userId);
            if (user is null) throw new NotFoundException<User>();
            return user;
        }

        public IQueryable<User> GetAll()
        {
            return _localUserContext.Users.Where(u => !u.Deleted && !u.Merged);
        }
    }
}
