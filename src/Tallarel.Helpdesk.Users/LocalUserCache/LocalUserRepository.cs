/*
 * Keeps the local copy of users in ILocalUserContext, hides soft-deleted rows from every read, and
 * raises an event on the event bus for each add, delete and update. Every read applies one shared
 * not-deleted expression before its own conditions, so Get, TryGet, GetAll and GetByRole never
 * return a user whose Deleted flag is set. Delete only sets that flag, and Add revives a
 * soft-deleted row with the same id instead of inserting a second one. No method here saves, so
 * changes stay in the context until a caller commits them.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore.OriginContext;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.EventBus;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.PropertyUpdater;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Users.LocalUserCache
{
    internal class LocalUserRepository : ILocalUserRepository
    {
        private readonly ILocalUserContext _localUserContext;
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;

        /// <summary>
        /// Built once per instance and reused by every read. It is equivalent to u =&gt; !u.Deleted
        /// and is kept as an expression tree, so Where on the IQueryable receives an expression
        /// rather than a compiled delegate.
        /// </summary>
        private readonly Expression<Func<User, bool>> _notDeletedFilter;

        public LocalUserRepository(ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
        {
            _notDeletedFilter = CreateNotDeletedFilter();
            _localUserContext = localUserContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public User Get(int userId)
        {
            User user;
            if (!TryGet(userId, out user))
                throw new NotFoundException<User>();
            return user;
        }

        public bool TryGet(int userId, out User user)
        {
            // SingleOrDefault throws if more than one non-deleted user has this id. The result is
            // null, and the method returns false, when no row matches or the only match is
            // soft-deleted.
            user = _localUserContext.Users.Where(_notDeletedFilter).SingleOrDefault(u => u.Id == userId);
            return user != null;
        }

        public IOrderedQueryable<User> GetAll()
        {
            return _localUserContext.Users.Where(_notDeletedFilter).OrderBy(user => user.Id);
        }

        public IQueryable<User> GetByRole(UserRole userRole)
        {
            // Compares the two roles by their integer values and keeps the same Id ordering as
            // GetAll.
            return _localUserContext.Users
                .Where(_notDeletedFilter)
                .Where(user => (int) user.UserRole == (int) userRole)
                .OrderBy(user => user.Id);
        }

        public void Add(User user)
        {
            // This search skips the not-deleted filter and looks only at deleted rows. For
            // example, if id 7 was deleted and is later added again, RestoreUser revives the old
            // row instead of inserting a second row with id 7.
            var oldUser = _localUserContext.Users.SingleOrDefault(u => u.Id == user.Id && u.Deleted);
            if (oldUser == null)
                _localUserContext.Users.Add(user);
            else
                RestoreUser(oldUser, user);

            // UserAdded fires for both the insert path and the revive path.
            _eventBus.Trigger(new UserAdded
            {
                UserId = user.Id
            });
        }

        public void Delete(int userId)
        {
            // Get throws NotFoundException when the id is missing or already soft-deleted, so
            // deleting the same user twice fails the second time.
            var user = Get(userId);

            // This is a soft delete: the row stays, later reads skip it, and Add can revive it.
            user.Deleted = true;

            // Of the three events, only the removal event records the current origin from the
            // origin context.
            _eventBus.Trigger(new UserRemoved
            {
                UserId = user.Id,
                Origin = _originContext.Origin
            });
        }

        public void Update(UserUpdater userUpdater)
        {
            // Only properties whose NeedsUpdate is set are copied; all other properties keep their
            // stored values.
            var user = Get(userUpdater.Id);

            if (userUpdater.Email.NeedsUpdate)
                user.Email = userUpdater.Email.NewValue;

            if (userUpdater.FullName.NeedsUpdate)
                user.FullName = userUpdater.FullName.NewValue;

            if (userUpdater.UserName.NeedsUpdate)
                user.UserName = userUpdater.UserName.NewValue;

            if (userUpdater.UserRole.NeedsUpdate)
                user.UserRole = userUpdater.UserRole.NewValue;

            if (userUpdater.Enabled.NeedsUpdate)
                user.Enabled = userUpdater.Enabled.NewValue;

            if (userUpdater.Activated.NeedsUpdate)
                user.Activated = userUpdater.Activated.NewValue;

            // Fires even when no property was flagged, which is why LocalUsersUpdater checks
            // HasChanges before calling.
            _eventBus.Trigger(new UserUpdated
            {
                UserId = user.Id
            });
        }

        private void RestoreUser(User oldUser, User user)
        {
            // we cant call this.Update because UserUpdater(oldUser, newUser) objects does not pass has changes check,
            // because of id - that is the same for both users.
            oldUser.Email = user.Email;
            oldUser.FullName = user.FullName;
            oldUser.UserName = user.UserName;
            oldUser.UserRole = user.UserRole;
            oldUser.Enabled = user.Enabled;
            oldUser.Activated = user.Activated;
            oldUser.Deleted = false;
        }

        /// <summary>
        /// Builds the parameter u, reads its Deleted property through reflection and negates it,
        /// giving the lambda u =&gt; !u.Deleted.
        /// </summary>
        private Expression<Func<User, bool>> CreateNotDeletedFilter()
        {
            var parameter = Expression.Parameter(typeof(User), "u");
            var deletedPropertyExpression = Expression.Property(parameter, typeof(User).GetProperty("Deleted"));
            var notExpr = Expression.Not(deletedPropertyExpression);
            return Expression.Lambda<Func<User, bool>>(notExpr, parameter);
        }
    }
}
