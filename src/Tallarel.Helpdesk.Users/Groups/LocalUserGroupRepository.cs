/*
 * Stores user groups in the local user context with soft deletion: Delete only sets the Deleted
 * flag, and every read path (Get, TryGet, GetAll and the filtered Get) leaves deleted groups out.
 * Add revives a deleted group with the same Id by copying the new values onto it, instead of
 * inserting a second row with that Id. Update reads the group through Get, so a missing or deleted
 * group throws before anything changes, and then only the properties the updater marks as changed
 * are written. No method here saves the context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Users.Groups
{
    internal class LocalUserGroupRepository : ILocalUserGroupRepository
    {
        private readonly ILocalUserContext _localUserContext;
        /// <summary>
        /// Kept as an expression rather than a delegate, so GetAll and TryGet can pass it to Where
        /// and the query provider can translate it.
        /// </summary>
        private readonly Expression<Func<UserGroup, bool>> _notDeletedFilter = u => !u.Deleted;

        public LocalUserGroupRepository(ILocalUserContext localUserContext)
        {
            _localUserContext = localUserContext;
        }

        public void Add(UserGroup userGroup)
        {
            // Only a deleted group with this Id is looked for; no match means a plain insert, and
            // SingleOrDefault throws if two deleted rows share the Id.
            var oldUserGroup = _localUserContext.UserGroups
                .SingleOrDefault(g => g.Id == userGroup.Id && g.Deleted);

            if (oldUserGroup != null)
            {
                // Only Name, Description, Deleted and IsImportedFromActiveDirectory are copied
                // onto the existing row; the incoming instance itself is never added to the
                // context.
                RestoreUserGroup(oldUserGroup, userGroup);
            }
            else
            {
                _localUserContext.UserGroups.Add(userGroup);
            }
        }

        public void Delete(int userGroupId)
        {
            UserGroup userGroup;
            // A missing or already deleted group is skipped silently, so repeated deletes raise no
            // exception.
            if (TryGet(userGroupId, out userGroup))
            {
                userGroup.Deleted = true;
            }

        }

        public UserGroup Get(int userGroupId)
        {
            UserGroup result = null;
            if (!TryGet(userGroupId, out result))
            {
                throw new NotFoundException<UserGroup>();
            }

            return result;
        }

        public IOrderedQueryable<UserGroup> Get(
            IEnumerable<IFilter<UserGroup>> filters,
            IOrder<UserGroup> ordering)
        {
            var userGroups = GetAll();

            // Each filter adds another Where, so a group must match all of them; an empty list
            // leaves every non-deleted group.
            userGroups = filters.Aggregate(userGroups,
                                    (current, filter) => current.Where(filter.Filter));

            // Without an ordering the groups are sorted by Name, which replaces the Id order that
            // GetAll applies.
            return ordering != null
                       ? ordering.Order(userGroups)
                       : userGroups.OrderBy(g => g.Name);
        }

        public IQueryable<UserGroup> GetAll()
        {
            // MemberOf is loaded eagerly here; TryGet, and so Get, does not include it.
            return _localUserContext.UserGroups
                .Include(g => g.MemberOf)
                .Where(_notDeletedFilter)
                .OrderBy(g => g.Id);
        }

        public bool TryGet(int userGroupId, out UserGroup userGroup)
        {
            userGroup = _localUserContext.UserGroups
                .Where(_notDeletedFilter)
                .SingleOrDefault(u => u.Id == userGroupId);

            return userGroup != null;
        }

        public void Update(UserGroupUpdater updater)
        {
            // Get throws NotFoundException for a missing or deleted group, so the updater is never
            // applied to it.
            var userGroup = Get(updater.Id);

            if (updater.Name.NeedsUpdate)
            {
                userGroup.Name = updater.Name.NewValue;
            }

            if (updater.Description.NeedsUpdate)
            {
                userGroup.Description = updater.Description.NewValue;
            }

            if (updater.IsImportedFromActiveDirectory.NeedsUpdate)
            {
                userGroup.IsImportedFromActiveDirectory = updater.IsImportedFromActiveDirectory.NewValue;
            }
        }

        #region Private functions

        private void RestoreUserGroup(UserGroup oldUserGroup, UserGroup userGroup)
        {
            oldUserGroup.Name = userGroup.Name;
            oldUserGroup.Description = userGroup.Description;

            //restore
            oldUserGroup.Deleted = userGroup.Deleted;
            oldUserGroup.IsImportedFromActiveDirectory = userGroup.IsImportedFromActiveDirectory;
        }
        #endregion
    }
}
