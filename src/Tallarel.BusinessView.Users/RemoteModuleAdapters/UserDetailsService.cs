/*
 * Builds UserWithSupervisorDetails views of locally stored users by copying each user's fields and
 * attaching the matching supervisor, reading users and groups through the two repositories passed
 * to the constructor. The single-user overload finds the supervisor in memory. The query overloads
 * compose deferred IQueryable pipelines: joins, subordinate counts, caller filters, access
 * restriction and ordering, in that order. Group lookup and the subordinate listing first turn id
 * collections into arrays, so the Contains test can run against the group or user query. No state
 * is kept beyond the two repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Users.RemoteModuleAdapters
{
    public class UserDetailsService : IUserDetailsService
    {
        private readonly ILocalUserGroupRepository _localUserGroupRepository;
        private readonly ILocalUserRepository _localUserRepository;

        public UserDetailsService(ILocalUserRepository localUserRepository, ILocalUserGroupRepository localUserGroupRepository)
        {
            _localUserRepository = localUserRepository;
            _localUserGroupRepository = localUserGroupRepository;
        }

        public UserWithSupervisorDetails GetUserDetails(User user)
        {
            // Loads every local user into an array, so the supervisor search below runs in memory
            // over the whole set rather than as a query.
            var userSupervisors = _localUserRepository.GetAll().ToArray();

            // UserSupervisor stays null when IdUserSupervisor has no value or when no loaded user
            // has that id.
            var userWithDetails = new UserWithSupervisorDetails
            {
                Id = user.Id,
                AllGroups = user.AllGroups,
                IdUserSupervisor = user.IdUserSupervisor,
                MemberOf = user.MemberOf,
                AccessDeniedToOthersUsers = user.AccessDeniedToOthersUsers,
                Activated = user.Activated,
                Deleted = user.Deleted,
                Email = user.Email,
                Emails = user.Emails,
                Enabled = user.Enabled,
                FullName = user.FullName,
                JobTitle = user.JobTitle,
                MobilePhone = user.MobilePhone,
                PhoneNumber = user.PhoneNumber,
                ThumbnailPhotoHash = user.ThumbnailPhotoHash,
                UserName = user.UserName,
                UserRoleBv = user.UserRoleBv,
                IsImportedFromActiveDirectory = user.IsImportedFromActiveDirectory,
                UserSupervisor = user.IdUserSupervisor.HasValue ? userSupervisors.FirstOrDefault(s => s.Id == user.IdUserSupervisor) : null,
                ChatPermission = user.ChatPermission,
                UserRoleHd = user.UserRoleHd,
                AllowDesktopPreview = user.AllowDesktopPreview,
                AccessToContactsPage = user.AccessToContactsPage
            };
            return  userWithDetails;
        }

        public IQueryable<UserWithSupervisorDetails> GetUserDetails(IEnumerable<IFilter<UserWithSupervisorDetails>> filters,
                                                          IOrder<UserWithSupervisorDetails> ordering, bool onlyContacts, IQueryable<User> accessibleUsers = null)
        {
            // This is the unfiltered side used to find supervisors, so a contact's supervisor is
            // found even when the supervisor lacks contacts-page access.
            var users = _localUserRepository.GetAll();

            // This is a separate query from the same repository, so narrowing it for onlyContacts
            // leaves the supervisor lookup untouched.
            var contactUsers = _localUserRepository.GetAll();
            if (onlyContacts)
            {
                contactUsers = contactUsers.Where(u => u.AccessToContactsPage);
            }

            // GroupJoin followed by SelectMany over DefaultIfEmpty is a left outer join: every
            // contact user is kept. For example, a user with IdUserSupervisor 2 pairs with user 2,
            // and a user with no supervisor pairs with a null Supervisor.
            var groupedContactsByUserByUserSupervisor = contactUsers.GroupJoin(users, s => s.IdUserSupervisor, u => u.Id,
                (u, s) => new {Users = u, Supervisor = s}).SelectMany(x => x.Supervisor.DefaultIfEmpty(), (x, u) => new {User = x.Users, Supervisor = u});

            // The second GroupJoin counts subordinates among contactUsers only, so IsSupervisor
            // depends on onlyContacts. For example, if A supervises B and C and neither has
            // contacts access, Count is 2 without onlyContacts but 0 with it, making IsSupervisor
            // false.
            IQueryable<UserWithSupervisorDetails> userWithDetails = groupedContactsByUserByUserSupervisor
                .GroupJoin(contactUsers, s => s.User.Id, u => u.IdUserSupervisor,
                    (u, s) => new {u.User, u.Supervisor, Subordinates = s})
                .Select(x => new
                {
                    x.User,
                    x.Supervisor,
                    Count = x.Subordinates.Count()
                })
                .Select(u => new UserWithSupervisorDetails
                {
                    Id = u.User.Id,
                    AllGroups = u.User.AllGroups,
                    IdUserSupervisor = u.User.IdUserSupervisor,
                    MemberOf = u.User.MemberOf,
                    AccessDeniedToOthersUsers = u.User.AccessDeniedToOthersUsers,
                    Activated = u.User.Activated,
                    Deleted = u.User.Deleted,
                    Email = u.User.Email,
                    Emails = u.User.Emails,
                    Enabled = u.User.Enabled,
                    FullName = u.User.FullName,
                    JobTitle = u.User.JobTitle,
                    MobilePhone = u.User.MobilePhone,
                    PhoneNumber = u.User.PhoneNumber,
                    ThumbnailPhotoHash = u.User.ThumbnailPhotoHash,
                    UserName = u.User.UserName,
                    UserRoleBv = u.User.UserRoleBv,
                    IsImportedFromActiveDirectory = u.User.IsImportedFromActiveDirectory,
                    UserSupervisor = u.Supervisor,
                    IsSupervisor = u.Count > 0,
                    ChatPermission = u.User.ChatPermission,
                    UserRoleHd = u.User.UserRoleHd,
                    AllowDesktopPreview = u.User.AllowDesktopPreview,
                    AccessToContactsPage = u.User.AccessToContactsPage
                });

            if (filters != null)
            {
                // Each filter wraps the query in another Where, so a row must pass every filter;
                // an empty filter sequence leaves the query unchanged.
                userWithDetails = filters.Aggregate(userWithDetails,
                    (current, filter) => current.Where(filter.Filter));
            }

            if(accessibleUsers != null) {
                // The inner join on Id keeps only rows whose Id appears in accessibleUsers and
                // returns the left-side row. An Id repeated in accessibleUsers yields that row
                // once per match.
                userWithDetails = userWithDetails.Join(accessibleUsers, u => u.Id, u => u.Id, (x, y) => x);
            }

            if (ordering != null)
            {
                // Ordering is applied last, after filtering and the access join. Nothing runs
                // against the repository until the returned query is enumerated.
                return ordering.Order(userWithDetails);
            }

            return userWithDetails;
        }


        public IQueryable<UserGroup> GetUserGroups(User user)
        {
            // A null user throws ArgumentNullException here, before AllGroups is dereferenced.
            Require.IsTrue<ArgumentNullException>(user != null, () => (new ArgumentNullException("User can't be null")));
            // The ids are copied into a local array that the Contains test reads; a user with no
            // groups yields an empty result.
            var allGroupsId = user.AllGroups.Select(g => g.UserGroupId).ToArray();
            return _localUserGroupRepository.GetAll().Where(g => allGroupsId.Contains(g.Id));
        }

        public IQueryable<UserWithSupervisorDetails> GetUsersSupervisedBy(int userId, IEnumerable<IFilter<User>> filters,IOrder<User> ordering)
        {
            IQueryable<User> users;
            if (filters != null)
            {
                // When filters are given, the repository applies them to the candidate users;
                // otherwise all users are candidates.
                users =_localUserRepository.Get(filters, null);
            }
            else
            {
                users =_localUserRepository.GetAll();
            }

            var supervisors = _localUserRepository.GetAll();
            // The supervising user's AllSubordinates supply the ids to keep, and the returned user
            // is dereferenced without a check.
            var supervisingUser = _localUserRepository.Get(userId);

            var usersSupervisedIds = supervisingUser.AllSubordinates.Select(u => u.SubordinateId).ToArray();
            // ordering is called without a null check, so callers must pass one. It sorts User
            // rows before the projection, and users outside the subordinate id list, or rejected
            // by the filters, are dropped.
            var usersSupervised = ordering.Order(users.Where(u => usersSupervisedIds.Contains(u.Id)));
            // Each row's supervisor is looked up in the full user set, so it is found even when
            // the filters exclude it; it is null when IdUserSupervisor is null.
            IQueryable<UserWithSupervisorDetails> res =  usersSupervised.Select(user => new UserWithSupervisorDetails
            {
                Id = user.Id,
                AllGroups = user.AllGroups,
                IdUserSupervisor = user.IdUserSupervisor,
                MemberOf = user.MemberOf,
                AccessDeniedToOthersUsers = user.AccessDeniedToOthersUsers,
                Activated = user.Activated,
                Deleted = user.Deleted,
                Email = user.Email,
                Emails = user.Emails,
                Enabled = user.Enabled,
                FullName = user.FullName,
                JobTitle = user.JobTitle,
                MobilePhone = user.MobilePhone,
                PhoneNumber = user.PhoneNumber,
                ThumbnailPhotoHash = user.ThumbnailPhotoHash,
                UserName = user.UserName,
                UserRoleBv = user.UserRoleBv,
                IsImportedFromActiveDirectory = user.IsImportedFromActiveDirectory,
                UserSupervisor = user.IdUserSupervisor != null ? supervisors.FirstOrDefault(s => s.Id == user.IdUserSupervisor) : null,
                ChatPermission = user.ChatPermission,
                UserRoleHd = user.UserRoleHd,
                AllowDesktopPreview = user.AllowDesktopPreview,
                AccessToContactsPage = user.AccessToContactsPage
            });
            return res;
        }
    }
}
