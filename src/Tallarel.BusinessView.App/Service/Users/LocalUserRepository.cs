/*
 * Stores and queries the users of the local user context with soft deletion. Deleted or merged
 * rows stay in the set, flagged, and most reads hide them through two shared filter expressions.
 * Adding a user whose id matches a flagged row revives that row by copying the new values over it.
 * Deleting sets the flag, empties the merged-users list and publishes a removal event. No method
 * here saves the context.
 */
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.App.Service.Users
{
    public class LocalUserRepository : ILocalUserRepository
    {
        private readonly IEventBus _eventBus;
        private readonly ILocalUserContext _localUserContext;
        private readonly IOriginContext _originContext;
        /// <summary>
        /// These are expression trees rather than delegates, so Where stays on IQueryable. Every
        /// read that hides deleted or merged users reuses them.
        /// </summary>
        private readonly Expression<Func<User, bool>> _notDeletedFilter = u => !u.Deleted;
        private readonly Expression<Func<User, bool>> _notMergedFilter = u => !u.Merged;

        public LocalUserRepository(ILocalUserContext localUserContext, IEventBus eventBus, IOriginContext originContext)
        {
            _localUserContext = localUserContext;
            _eventBus = eventBus;
            _originContext = originContext;
        }

        public void Add(User user)
        {
            // Only a flagged row matches. A live user with the same id is not found here, so it
            // falls through to a plain Add.
            var oldUser = _localUserContext.Users.FirstOrDefault(u => u.Id == user.Id && (u.Deleted || u.Merged));
            
            if (oldUser == null)
            {
                _localUserContext.Users.Add(user);
            }
            else
            {
                RestoreUser(oldUser, user);
            }
        }

        /// <summary>
        /// Does nothing when no live user has the id, so a second delete raises no error and sends
        /// no second event.
        /// </summary>
        public void Delete(int userId)
        {
            if (TryGet(userId, out User user))
            {
                user.Deleted = true;

                // The null check guards the collection. Clearing it empties the UsersMerged list
                // of the user being deleted.
                if (user.UsersMerged != null && user.UsersMerged.Any())
                {
                    user.UsersMerged.Clear();
                }

                // The event is raised at once, with the user id and the origin read from the
                // origin context at that moment.
                _eventBus.Trigger(new UserRemoved(user.Id, _originContext.Origin));
            }
        }

        /// <summary>
        /// The lookup goes through TryGet, so a missing, deleted or merged user all throw
        /// NotFoundException.
        /// </summary>
        public User Get(int userId)
        {
            if (!TryGet(userId, out User user))
            {
                throw new NotFoundException<User>();
            }

            return user;
        }

        public User GetWithDeleted(int userId)
        {
            // Find looks up by key and applies neither filter, so deleted and merged users are
            // returned too.
            var user = _localUserContext.Users.Find(userId);

            if (user == null)
            {
                throw new NotFoundException<User>();
            }

            return user;
        }

        public IOrderedQueryable<User> Get(IEnumerable<IFilter<User>> filters, IOrder<User> ordering)
        {
            var usersQuery = GetAll();

            if (filters != null)
            {
                // Each filter is chained as one more Where on the live-user query, so all of them
                // must match. For example, filters A and B give GetAll().Where(A).Where(B). With
                // null filters, only the live-user rule applies.
                usersQuery = filters.Aggregate(usersQuery, (current, filter) => current.Where(filter.Filter));
            }

            return ordering != null
                ? ordering.Order(usersQuery)
                : usersQuery.OrderBy(user => user.Id);
        }

        /// <summary>
        /// Sorts by Id. This is the base for the filtered Get and for the login access check.
        /// </summary>
        public IQueryable<User> GetAll()
        {
            return _localUserContext.Users.AsQueryable()
                .Where(_notDeletedFilter)
                .Where(_notMergedFilter)
                .OrderBy(user => user.Id);
        }

        public IQueryable<User> GetAllWithDeleted()
        {
            return _localUserContext.Users.AsQueryable();
        }

        /// <summary>
        /// The two role enums are compared by integer value. For example, a UserRoleSt of 2 selects
        /// users whose UserRoleBv is 2.
        /// </summary>
        public IQueryable<User> GetByRole(UserRoleSt userRoleSt)
        {
            return _localUserContext.Users
                .Where(_notDeletedFilter)
                .Where(_notMergedFilter)
                .Where(user => (int)user.UserRoleBv == (int)userRoleSt)
                .OrderBy(user => user.Id);
        }

        public bool TryGet(int userId, out User user)
        {
            // SingleOrDefault throws if more than one live row has the id. Deleted or merged rows
            // with that id are ignored.
            user = _localUserContext.Users
                .Where(_notDeletedFilter)
                .Where(_notMergedFilter)
                .SingleOrDefault(u => u.Id == userId);

            return user != null;
        }

        /// <summary>
        /// Loads through Get, so updating a missing, deleted or merged user throws. Each field is
        /// written only when its NeedsUpdate flag is set. Deleted and Merged are not changed here.
        /// </summary>
        public void Update(UserUpdater userUpdater)
        {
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

            if (userUpdater.ThumbnailPhotoHash.NeedsUpdate)
            {
                user.ThumbnailPhotoHash = userUpdater.ThumbnailPhotoHash.NewValue;
            }

            if (userUpdater.UserName.NeedsUpdate)
            {
                user.UserName = userUpdater.UserName.NewValue;
            }

            if (userUpdater.UserRole.NeedsUpdate)
            {
                user.UserRoleBv = userUpdater.UserRole.NewValue;
            }

            if (userUpdater.Enabled.NeedsUpdate)
            {
                user.Enabled = userUpdater.Enabled.NewValue;
            }

            if (userUpdater.Activated.NeedsUpdate)
            {
                user.Activated = userUpdater.Activated.NewValue;
            }

            if (userUpdater.IdUserSupervisor.NeedsUpdate)
            {
                user.IdUserSupervisor = userUpdater.IdUserSupervisor.NewValue;
            }

            if (userUpdater.JobTitle.NeedsUpdate)
            {
                user.JobTitle = userUpdater.JobTitle;
            }

            if (userUpdater.MobilePhone.NeedsUpdate)
            {
                user.MobilePhone = userUpdater.MobilePhone;
            }

            if (userUpdater.PhoneNumber.NeedsUpdate)
            {
                user.PhoneNumber = userUpdater.PhoneNumber;
            }

            if (userUpdater.AccessDeniedToOthersUsers.NeedsUpdate)
            {
                user.AccessDeniedToOthersUsers = userUpdater.AccessDeniedToOthersUsers;
            }

            if (userUpdater.AllowDesktopPreview.NeedsUpdate)
            {
                user.AllowDesktopPreview = userUpdater.AllowDesktopPreview;
            }

            if (userUpdater.AccessToContactsPage.NeedsUpdate)
            {
                user.AccessToContactsPage = userUpdater.AccessToContactsPage;
            }
        }

        /// <summary>
        /// Copies the incoming values onto the flagged row and clears Deleted and Merged, so it
        /// appears in live queries again. ThumbnailPhotoHash and UsersMerged are not copied, so the
        /// row keeps whatever it had.
        /// </summary>
        private void RestoreUser(User oldUser, User user)
        {
            oldUser.Email = user.Email;
            oldUser.Emails = user.Emails;
            oldUser.FullName = user.FullName;
            oldUser.UserName = user.UserName;
            oldUser.UserRoleBv = user.UserRoleBv;
            oldUser.Enabled = user.Enabled;
            oldUser.Activated = user.Activated;
            oldUser.Deleted = false;
            oldUser.Merged = false;
            oldUser.IdUserSupervisor = user.IdUserSupervisor;
            oldUser.JobTitle = user.JobTitle;
            oldUser.PhoneNumber = user.PhoneNumber;
            oldUser.MobilePhone = user.MobilePhone;
            oldUser.AccessDeniedToOthersUsers = user.AccessDeniedToOthersUsers;
            oldUser.AllowDesktopPreview = user.AllowDesktopPreview;
            oldUser.AccessToContactsPage = user.AccessToContactsPage;
        }
    }
}
