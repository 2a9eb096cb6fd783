/*
 * Keeps help desk users in the local user context with soft deletion: Delete only sets Deleted,
 * and users flagged Deleted or Merged are hidden from Get, TryGet, GetAll and GetByRole.
 * GetWithDeleted and GetAllWithDeleted see every row. Add reuses a deleted or merged row with the
 * same id instead of inserting a second one. Add, Update and a successful Delete raise UserAdded,
 * UserUpdated or UserRemoved on the event bus, tagged with the current origin.
 */
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Model.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.HelpDesk.App.Service.Users
{
    public class LocalUserRepository : ILocalUserRepository
    {
        private readonly IEventBus _eventBus;
        private readonly ILocalUserContext _localUserContext;
        private readonly IOriginContext _originContext;
        /// <summary>
        /// Held as expression trees so the IQueryable Where calls add them to the query itself.
        /// </summary>
        private readonly Expression<System.Func<User, bool>> _notDeletedFilter = user => !user.Deleted;
        private readonly Expression<System.Func<User, bool>> _notMergedFilter = user => !user.Merged;

        public LocalUserRepository(ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
        {
            _localUserContext = localUserContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public void Add(User user)
        {
            // Only a deleted or merged row is matched here; for example, adding id 7 while row 7
            // has Deleted true revives row 7 rather than adding a new user.
            var existingUser =
                _localUserContext.Users.SingleOrDefault(u => u.Id == user.Id && (u.Deleted || u.Merged));
            if (existingUser == null)
            {
                _localUserContext.Users.Add(user);
            }
            else
            {
                // The passed-in user object is not added; its values are copied onto the existing
                // row.
                RestoreUser(existingUser, user);
            }
            
            // Raised both for a new insert and for a revived row.
            _eventBus.Trigger(new UserAdded(user.Id, _originContext.Origin));
        }

        public void Delete(int userId)
        {
            // An id that is missing, deleted or merged is ignored and raises no event.
            if (TryGet(userId, out var user))
            {
                user.Deleted = true;
                _eventBus.Trigger(new UserRemoved(user.Id, _originContext.Origin));
            }
        }

        public User Get(int userId)
        {
            User user = null;
            if (!TryGet(userId, out user))
            {
                // Deleted and merged users count as not found, the same as missing ones.
                throw new NotFoundException<User>();
            }

            return user;
        }

        public User GetWithDeleted(int userId)
        {
            // No Deleted or Merged filter, so soft-removed users can still be read by id.
            var user = _localUserContext.Users.SingleOrDefault(u => u.Id == userId);
            if (user == null)
            {
                throw new NotFoundException<User>();
            }

            return user;
        }
        public IQueryable<User> GetAll()
        {
            // Sorted by id so callers get a stable order.
            return _localUserContext.Users.AsQueryable().Where(_notDeletedFilter).Where(_notMergedFilter).OrderBy(user => user.Id);
        }

        public IQueryable<User> GetAllWithDeleted()
        {
            // Unfiltered and unsorted, unlike GetAll.
            return _localUserContext.Users.AsQueryable();
        }

        public IQueryable<User> GetByRole(UserRoleHd userRoleHd)
        {
            return _localUserContext.Users.Where(_notDeletedFilter).Where(_notMergedFilter)
                .Where(user => user.UserRoleHd == userRoleHd).OrderBy(user => user.Id);
        }

        public bool TryGet(int userId, out User user)
        {
            // SingleOrDefault throws if more than one active row shares the id.
            user = _localUserContext.Users.Where(_notDeletedFilter).Where(_notMergedFilter).SingleOrDefault(u => u.Id == userId);
            return user != null;
        }

        public void Update(UserUpdater userUpdater)
        {
            // Going through Get means updating a deleted or merged user throws NotFoundException.
            // Only fields whose NeedsUpdate is set are written; the rest keep their values.
            var user = Get(userUpdater.Id);
            if (userUpdater.Email.NeedsUpdate)
            {
                user.Email = userUpdater.Email.NewValue;
            }

            if (userUpdater.Emails.NeedsUpdate)
            {
                user.Emails = userUpdater.Emails.NewValue;
            }

            if (userUpdater.FullName.NeedsUpdate)
            {
                user.FullName = userUpdater.FullName.NewValue;
            }

            if (userUpdater.UserName.NeedsUpdate)
            {
                user.UserName = userUpdater.UserName.NewValue;
            }

            if (userUpdater.UserRole.NeedsUpdate)
            {
                // Raised before the assignment so the event carries both the old role and the new
                // one.
                _eventBus.Trigger(new UserRoleChanged(user.Id, user.UserRoleHd, userUpdater.UserRole.NewValue));
                user.UserRoleHd = userUpdater.UserRole.NewValue;
            }

            if (userUpdater.Enabled.NeedsUpdate)
            {
                _eventBus.Trigger(new UserEnableChanged(user.Id, userUpdater.Enabled.NewValue));
                user.Enabled = userUpdater.Enabled.NewValue;
            }

            if (userUpdater.Activated.NeedsUpdate)
            {
                user.Activated = userUpdater.Activated.NewValue;
            }

            if (userUpdater.IsImportedFromActiveDirectory.NeedsUpdate)
            {
                user.IsImportedFromActiveDirectory = userUpdater.IsImportedFromActiveDirectory.NewValue;
            }

            if (userUpdater.ChatPermission.NeedsUpdate)
            {
                user.ChatPermission = userUpdater.ChatPermission.NewValue;
            }
            
            // Raised even when no field was flagged for update.
            _eventBus.Trigger(new UserUpdated(user.Id, _originContext.Origin));
        }

        /// <summary>
        /// Copies every field that Update can change and clears both Deleted and Merged, so the row
        /// shows up again in the filtered queries.
        /// </summary>
        private void RestoreUser(User oldUser, User user)
        {
            oldUser.Email = user.Email;
            oldUser.Emails = user.Emails;
            oldUser.FullName = user.FullName;
            oldUser.UserName = user.UserName;
            oldUser.UserRoleHd = user.UserRoleHd;
            oldUser.Enabled = user.Enabled;
            oldUser.Activated = user.Activated;
            oldUser.Deleted = false;
            oldUser.IsImportedFromActiveDirectory = user.IsImportedFromActiveDirectory;
            oldUser.ChatPermission = user.ChatPermission;
            oldUser.Merged = false;
        }
    }
}
