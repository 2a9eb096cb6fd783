/*
 * Decides which users and groups a requester may see productivity for. Administrators pass most
 * checks outright. Other users reach people through the groups they supervise, as returned by
 * IGroupsService.GetGroupsBySupervisor, and through their AllSubordinates links. The boolean
 * checks on other users and groups return false for non-administrators that have
 * AccessDeniedToOthersUsers set. Unknown users and missing groups end in exceptions raised through
 * Require.IsTrue.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Application.Groups
{
    public class UserProductivityAccessService : IUserProductivityAccessService
    {
        private readonly ILocalUserGroupRepository _localUserGroupRepository;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IGroupsService _groupsService;

        public UserProductivityAccessService(ILocalUserGroupRepository localUserGroupRepository, ILocalUserRepository localUserRepository, IGroupsService groupsService)
        {
            this._localUserGroupRepository = localUserGroupRepository;
            this._localUserRepository = localUserRepository;
            this._groupsService = groupsService;
        }

        /// <summary>
        /// Calls HasUserAccessToGroup once per group, so for a non-administrator each group costs a
        /// repository lookup, and one deleted or missing group makes the whole call throw.
        /// </summary>
        public IList<SimpleGroupWithAccess> GetUserGroupsWithAccess(User userRequester, IEnumerable<UserGroup> groups)
        {
            return groups.Select(g => new SimpleGroupWithAccess
            {
                Id = g.Id,
                Name = g.Name,
                HasUserAccess = HasUserAccessToGroup(userRequester, g.Id)
            }).ToList();
        }

        public IQueryable<User> GetUsersAccessibleBy(int userId)
        {
            // When TryGet fails and leaves user null, Require.IsTrue throws
            // NotFoundException<User>; otherwise execution continues with the loaded user.
            if (!_localUserRepository.TryGet(userId, out var user))
            {
                Require.IsTrue<NotFoundException<User>>(user != null, 
                    () => new NotFoundException<User>("User with this id doesn't exist!"));
            }

            // full access
            if (user.UserRoleBv == UserRoleSt.Admin)
            {
                // An administrator flagged AccessDeniedToOthersUsers is limited to their own
                // record.
                if (!user.AccessDeniedToOthersUsers)
                {
                    return _localUserRepository.GetAll();
                }
                
                return _localUserRepository.GetAll().Where(u => u.Id == userId);
            }

            // Non-administrators get the ids of members of any group they supervise, joined with
            // their subordinate ids and their own id. Example: user 4 supervises group 7 with
            // members 10 and 11, and has subordinates 11 and 12; the result is ids 10, 11, 12 and
            // 4.
            var groups = _groupsService.GetGroupsBySupervisor(userId, true).Select(g => g.Id).ToArray();

            // return users by supervisor's groups
            var usersGroupSupervisor = _localUserRepository.GetAll()
                .Where(a => a.MemberOf.Any(g => groups.Contains(g.Id)))
                .Select(u => u.Id)
                .ToList();
            var usersSupervisor = user.AllSubordinates.Select(u => u.SubordinateId).ToList();

            var allAccessibleUserIds = usersGroupSupervisor.Union(usersSupervisor).ToList();
            allAccessibleUserIds.Add(userId);

            // Returned unexecuted, so callers can add filters and paging before it runs.
            return _localUserRepository.GetAll().Where(u => allAccessibleUserIds.Contains(u.Id));
        }
        
        
        public bool HasUserAccessToAnotherUsersProductivity(User userRequester, int userId)
        {
            // The target is loaded first, so an unknown userId throws ArgumentNullException<User>
            // even for administrators and self-requests.
            if (!_localUserRepository.TryGet(userId, out var user))
            {
                Require.IsTrue<ArgumentNullException<User>>(user != null, 
                    () => new ArgumentNullException<User>("User with this id doesn't exist!"));
            }
            
            // full access or requested user is requester
            if (userRequester.UserRoleBv == UserRoleSt.Admin || userRequester.Id == userId)
            {
                return true;
            }
            
            // Only requesters not barred from other users reach the group and subordinate checks;
            // a barred non-administrator gets false for anyone but themself.
            if (userRequester.AccessDeniedToOthersUsers == false)
            {
                // Group path: true when any group the requester supervises is among the target's
                // groups.
                var allUserGroupIds = user.AllGroups.Select(g => g.UserGroupId);
                if (_groupsService.GetGroupsBySupervisor(userRequester.Id, true).Any(g => allUserGroupIds.Contains(g.Id)))
                {
                    return true;
                }
                
                // The requester is reloaded from the repository to read AllSubordinates instead of
                // using the passed-in object; a null collection counts as having no subordinates.
                var subordinates = _localUserRepository.Get(userRequester.Id).AllSubordinates;
                return subordinates != null && subordinates.Any(u => u.SubordinateId == userId);
            }
            
            return false;
        }

        public bool HasUserAccessToGroup(User userRequester, int groupId)
        {
            // full access
            if (userRequester.UserRoleBv == UserRoleSt.Admin)
            {
                return true;
            }
	       
            // Administrators returned before this lookup, so they get true even for a missing or
            // deleted groupId, while everyone else gets NotFoundException<UserGroup> for such ids.
            var group = _localUserGroupRepository.Get(groupId);
            Require.IsTrue<NotFoundException<UserGroup>>(group != null && group.Deleted == false, 
                () => new NotFoundException<UserGroup>());
			  
            if (userRequester.AccessDeniedToOthersUsers)
            {
                return false;
            }

            // A direct supervisor's access follows the group's HasSupervisorAccessToProductivity
            // flag; a false flag returns false without reaching the supervised-groups check below.
            if (group.IdSupervisor == userRequester.Id)
            {
                return group.HasSupervisorAccessToProductivity;
            }
					
            if (_groupsService.GetGroupsBySupervisor(userRequester.Id, true).Any(g => g.Id == group.Id))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Decides from role and flag alone, without any repository lookup.
        /// </summary>
        public bool HasUserAccessToOtherUsersProductivity(User user)
        {
            return user.UserRoleBv == UserRoleSt.Admin || user.AccessDeniedToOthersUsers == false;
        }
    }
}
