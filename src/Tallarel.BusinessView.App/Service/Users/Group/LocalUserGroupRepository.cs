/*
 * Stores user groups in a local context with soft deletion: a deleted group keeps its row with
 * Deleted set, and the read methods skip such rows through the shared filter or explicit checks.
 * Adding a group whose id matches a soft-deleted row revives that row by copying fields onto it
 * instead of inserting a new one. Deleting only sets the flag and raises an event on the bus.
 * Query methods start from GetAll and add caller filters as further Where clauses, so the query
 * runs only when the caller enumerates it. Get by id throws when the group is absent, while TryGet
 * reports absence through its return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.App.Service.Users.Group
{
    public class LocalUserGroupRepository : ILocalUserGroupRepository
    {
        private readonly IEventBus _eventBus;
        private readonly ILocalUserContext _localUserContext;

        /// <summary>
        /// Held as an expression tree so the Queryable Where overload takes it and it becomes part
        /// of the query rather than a delegate.
        /// </summary>
        private readonly System.Linq.Expressions.Expression<Func<UserGroup, bool>> _notDeletedFilter =
            u => !u.Deleted;

        public LocalUserGroupRepository(ILocalUserContext localUserContext, IEventBus eventBus)
        {
            _localUserContext = localUserContext;
            _eventBus = eventBus;
        }

        public void Add(UserGroup userGroup)
        {
            // Only deleted rows match here, so an id that belongs to an active group goes to the
            // plain Add branch; SingleOrDefault throws if two deleted rows share the id.
            var removedGroup = _localUserContext.UserGroups.SingleOrDefault(g => g.Id == userGroup.Id && g.Deleted);
            if (removedGroup != null)
            {
                RestoreUserGroup(removedGroup, userGroup);
            }
            else
            {
                _localUserContext.UserGroups.Add(userGroup);
            }
        }

        public void AddRange(IEnumerable<UserGroup> userGroups)
        {
            // ToDictionary throws on duplicate ids in the input. Example: ids 1, 2 and 3, with 2
            // soft-deleted, revive row 2 and add only 1 and 3.
            var groupDictionary = userGroups.ToDictionary(g => g.Id, g => g);
            var groupIds = groupDictionary.Keys.ToArray();

            // ToList reads the matches before the loop changes the entities and the dictionary.
            foreach (var removedGroup in _localUserContext.UserGroups
                .Where(g => groupIds.Contains(g.Id) && g.Deleted).ToList())
            {
                RestoreUserGroup(removedGroup, groupDictionary[removedGroup.Id]);
                groupDictionary.Remove(removedGroup.Id);
            }

            _localUserContext.UserGroups.AddRange(groupDictionary.Values);
        }

        public void Delete(int userGroupId)
        {
            // Unknown or already deleted ids are ignored and raise no event.
            if (TryGet(userGroupId, out var userGroup))
            {
                userGroup.Deleted = true;
                _eventBus.Trigger(new UserGroupDeleted(userGroupId));
            }
        }

        public UserGroup Get(int userGroupId)
        {
            if (!TryGet(userGroupId, out var userGroup))
            {
                throw new NotFoundException<UserGroup>();
            }

            return userGroup;
        }

        public IOrderedQueryable<UserGroup> Get(IEnumerable<IFilter<UserGroup>> filters, IOrder<UserGroup> ordering)
        {
            var userGroups = GetAll();

            if (filters != null)
            {
                // Each filter adds its own Where, so the filters must all hold; an empty sequence
                // leaves the query unchanged.
                userGroups = filters.Aggregate(userGroups, (current, filter) => current.Where(filter.Filter));
            }

            if (ordering != null)
            {
                return ordering.Order(userGroups);
            }

            // Sorting by Id again gives the ordered return type, since GetAll is typed only as
            // IQueryable.
            return userGroups.OrderBy(group => group.Id);
        }

        public IOrderedQueryable<UserGroup> Get(IEnumerable<IFilter<UserGroup>> filters)
        {
            var userGroups = GetAll();

            if (filters != null)
            {
                userGroups = filters.Aggregate(userGroups, (current, filter) => current.Where(filter.Filter));
            }

            // A constant key gives every row the same key, so this sort only supplies the ordered
            // type without choosing an order.
            return userGroups.OrderBy(group => true);
        }

        public IQueryable<UserGroup> GetAll()
        {
            return _localUserContext.UserGroups.Where(_notDeletedFilter).OrderBy(g => g.Id);
        }

        public IQueryable<UserGroup> GetChildGroups(int rootGroupId, IEnumerable<IFilter<UserGroup>> filters)
        {
            // Matches direct children only: groups whose MemberOf contains the root id. The
            // Deleted check repeats the one in GetAll.
            var childGroupsQuery =
                GetAll().Where(g => g.MemberOf.Any(parentGroups => parentGroups.Id == rootGroupId) && !g.Deleted);

            if (filters != null)
            {
                childGroupsQuery = filters.Aggregate(childGroupsQuery, (current, filter) => current.Where(filter.Filter));
            }

            return childGroupsQuery;
        }

        public IQueryable<UserGroup> GetParentGroups(int idChildGroup, IEnumerable<IFilter<UserGroup>> filters)
        {
            // Runs a separate query first and throws ArgumentException when the child is missing
            // or soft-deleted.
            Require.IsTrue<ArgumentException>(GetAll().FirstOrDefault(g => g.Id == idChildGroup) != null,
                () => new ArgumentException("Group with id does't exists!"));

            // Pairs each group with every group in its MemberOf, keeps the pairs whose child is
            // the requested group and whose parent is not deleted, and returns those parents.
            var parentsGroupsQuery = GetAll().Where(x => x.MemberOf.Any())
                .SelectMany(x => x.MemberOf, (c, p) => new {Parent = p, Child = c})
                .Where(pc => pc.Child.Id == idChildGroup && !pc.Parent.Deleted)
                .Select(pc => pc.Parent);

            if (filters != null)
            {
                parentsGroupsQuery = filters.Aggregate(parentsGroupsQuery, (current, filter) => current.Where(filter.Filter));
            }
            
            return parentsGroupsQuery;
        }

        public bool TryGet(int userGroupId, out UserGroup userGroup)
        {
            // SingleOrDefault throws if two non-deleted rows share the id.
            userGroup = _localUserContext.UserGroups.Where(_notDeletedFilter)
                .SingleOrDefault(u => u.Id == userGroupId);
            return userGroup != null;
        }

        public void Update(UserGroupUpdater updater)
        {
            // Get throws NotFoundException for a missing or deleted group, so such a group can't
            // be updated. Only fields whose NeedsUpdate is set change.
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

            if (updater.IdSupervisor.NeedsUpdate)
            {
                userGroup.IdSupervisor = updater.IdSupervisor.NewValue;
            }

            if (updater.HasSupervisorAccessToProductivity.NeedsUpdate)
            {
                userGroup.HasSupervisorAccessToProductivity = updater.HasSupervisorAccessToProductivity.NewValue;
            }
        }

        /// <summary>
        /// Deleted is copied from the incoming group, so the old row is revived only when that
        /// group is not flagged deleted; only these six fields are copied.
        /// </summary>
        private void RestoreUserGroup(UserGroup oldUserGroup, UserGroup userGroup)
        {
            oldUserGroup.Name = userGroup.Name;
            oldUserGroup.Description = userGroup.Description;
            oldUserGroup.Deleted = userGroup.Deleted;
            oldUserGroup.IsImportedFromActiveDirectory = userGroup.IsImportedFromActiveDirectory;
            oldUserGroup.IdSupervisor = userGroup.IdSupervisor;
            oldUserGroup.HasSupervisorAccessToProductivity = userGroup.HasSupervisorAccessToProductivity;
        }
    }
}
