/*
 * Synchronizes the local user store with the users held by the remote user module, either all at
 * once or one id at a time, and commits through the unit of work. Refresh matches remote and local
 * users by Id to split them into added, removed and remaining users. It then updates, adds and
 * soft-deletes through the local repository and finishes with one SaveChanges. A static lock
 * serializes Refresh, RefreshUser and RemoveUser across all instances in the process.
 */
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Model.Users;
using System.Linq;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Users.DomainEvents;
using System.Collections.Generic;
using Tallarel.Helpdesk.Users.RemoteModuleAdapters;

namespace Tallarel.Helpdesk.Users.LocalUserCache
{
    internal class LocalUsersUpdater : ILocalUserCacheFacade
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IUserRemoteModule _userRemoteModule;
        private readonly IEventBus _eventBus;
        private static readonly object LockObject = new object();

        public LocalUsersUpdater(IUnitOfWork unitOfWork, ILocalUserRepository localUserRepository, 
            IUserRemoteModule userRemoteModule, IEventBus eventBus
            )
        {
            _unitOfWork = unitOfWork;
            _localUserRepository = localUserRepository;
            _userRemoteModule = userRemoteModule;
            _eventBus = eventBus;
        }

        public void Refresh()
        {
            lock (LockObject)
            {
                // Both lists are materialized here, so the comparisons below run in memory and are
                // not changed by the repository calls made later.
                var remoteUsers = _userRemoteModule.GetUsers().Select(u => u.ToLocalUser()).ToArray();
                var currentLocalUsers = _localUserRepository.GetAll().ToArray();

                // Example: remote ids 1, 2, 3 and local ids 2, 3, 4 give added 1, removed 4 and
                // updated 2, 3. A user whose local row is soft-deleted is missing from GetAll, so
                // it counts as added, and Add then revives its row.
                var addedUsers = GetAddedUsers(remoteUsers, currentLocalUsers).ToArray();
                var deletedUsers = GetRemovedUsers(remoteUsers, currentLocalUsers).ToArray();

                // addedUsers holds the same objects taken from remoteUsers, so Except leaves only
                // users that already exist locally, and Get below finds each of them.
                var updatedUsers = remoteUsers.Except(addedUsers);

                foreach (var remoteUser in updatedUsers) {
                    var currentUser = _localUserRepository.Get(remoteUser.Id);
                    var updater = new UserUpdater(currentUser, remoteUser) {Id = remoteUser.Id};
                    // Update runs only when some property differs, so unchanged users raise no
                    // UserUpdated event.
                    if (updater.HasChanges)
                        _localUserRepository.Update(updater);
                }

                foreach (var addedUser in addedUsers)
                    _localUserRepository.Add(addedUser);

                foreach (var deletedUser in deletedUsers)
                    _localUserRepository.Delete(deletedUser.Id);

                // One commit covers all changes of this refresh; the repository has already raised
                // its events before this point.
                _unitOfWork.SaveChanges(); 
            }
        }

        public void NotifyUserActivatedByAdmin(int userId)
        {
            _eventBus.Trigger(new UserActivatedNotificationRequired(userId));
        }

        public void RefreshUser(int userId)
        {
            lock (LockObject)
            {
                var remoteUser = _userRemoteModule.GetUserById(userId).ToLocalUser();

                User localUser = null;

                // A user that the remote module no longer returns is soft-deleted locally and
                // saved.
                if (remoteUser == null) {
                    _localUserRepository.Delete(userId);
                    _unitOfWork.SaveChanges();
                    return;
                }

                // For an existing non-deleted user, the change is updated and saved only if
                // something differs. Otherwise Add inserts the user or revives a soft-deleted row
                // with the same id.
                if (_localUserRepository.TryGet(userId, out localUser)) {

                    var updater = new UserUpdater(localUser, remoteUser) {Id = userId};
                    if (updater.HasChanges) {
                        _localUserRepository.Update(updater);
                        _unitOfWork.SaveChanges();
                    }

                } else {
                    _localUserRepository.Add(remoteUser);
                    _unitOfWork.SaveChanges(); 
                }
            }
        }

        public void RemoveUser(int userId)
        {
            lock (LockObject)
            {
                _localUserRepository.Delete(userId);
                _unitOfWork.SaveChanges(); 
            }
        }

        private IEnumerable<User> GetAddedUsers(IEnumerable<User> newUserList, IEnumerable<User> oldUserList)
        {
            // Matches by Id only and checks every old user for each new one, so n remote users and
            // m local users cost n times m comparisons.
            return newUserList.Where(user => oldUserList.All(u => u.Id != user.Id));
        }

        private IEnumerable<User> GetRemovedUsers(IEnumerable<User> newUserList, IEnumerable<User> oldUserList)
        {
            return oldUserList.Where(user => newUserList.All(u => u.Id != user.Id));
        }
    }
}
