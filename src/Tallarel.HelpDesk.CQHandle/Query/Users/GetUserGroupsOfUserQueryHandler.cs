/*
 * Builds a REST view of one user, adding their supervisor when one is set and the names of the
 * groups the user belongs to. It returns null when no user has the requested id. The user, the
 * supervisor and the group names are read in separate asynchronous queries.
 */
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Query.Users;
using Tallarel.Core.App;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.DomainCore.Repository;
using System.Threading.Tasks;

using System.Data.Entity;
using System.Linq;

namespace Tallarel.HelpDesk.CQHandle.Query.Users
{
    using Query = Tallarel.HelpDesk.Domain.Query.Users.GetUserGroupsOfUserQuery;

    public class GetUserGroupsOfUserQueryHandler : IQueryHandler<Query, UserGroupsOfUserInfo>
    {
        private readonly ILocalUserRepository _localUserRepository;
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public GetUserGroupsOfUserQueryHandler(ILocalUserRepository localUserRepository, ILocalUserGroupRepository localUserGroupRepository)
        {
            _localUserRepository = localUserRepository;
            _localUserGroupRepository = localUserGroupRepository;
        }

        public async Task<UserGroupsOfUserInfo> HandleQuery(Query query)
        {
            var user = await _localUserRepository.GetAll().FirstOrDefaultAsync(u => u.Id == query.UserId);
            if (user == null)
            {
                return null;
            }

            // Supervisor and Groups are assigned below, on top of this mapped object.
            var response = user.ToRest<UserGroupsOfUserInfo>();

            if (user.IdSupervisor.HasValue)
            {
                var supervisor = await _localUserRepository.GetAll().FirstOrDefaultAsync(u => u.Id == user.IdSupervisor.Value);
                response.Supervisor = supervisor.ToRest();
            }

            // The names come from joining the user's group memberships to the group table on
            // UserGroupId, run as a database query rather than read from the already loaded user.
            response.Groups = await _localUserRepository.GetAll().Where(u => u.Id == query.UserId).SelectMany(u => u.AllGroups)
                .Join(_localUserGroupRepository.GetAll(), a => a.UserGroupId, g => g.Id, (a, g) => g.Name).ToArrayAsync();

            return response;
        }
    }
}
