/*
 * Marks one user account as merged into another and announces it by triggering a UserAccountMerged
 * event carrying both ids and the given origin. Both MergeUsers overloads end in ProcessUserMerge;
 * the id-based one first loads the target user through the repository. The merged user is searched
 * among deleted users too, and the flag and event happen only once per user, so a repeated merge
 * does nothing.
 */
using System.Linq;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Helpdesk.Users.Merging
{
    internal class MergingService : IMergingService
    {
        private readonly IEventBus _eventBus;
        private readonly ILocalUserRepository _localUserRepository;

        public MergingService(ILocalUserRepository localUserRepository,
            IEventBus eventBus)
        {
            _localUserRepository = localUserRepository;
            _eventBus = eventBus;
        }

        public void MergeUsers(int mergeUserToId,
            int mergedUserId,
            Origin origin)
        {
            var userToMergeTo = _localUserRepository.Get(mergeUserToId);
            ProcessUserMerge(userToMergeTo, mergedUserId, origin);
        }

        public void MergeUsers(
            User userToMergeTo,
            int mergedUserId,
            Origin origin)
        {
            ProcessUserMerge(userToMergeTo, mergedUserId, origin);
        }

        private void ProcessUserMerge(User userToMergeTo,
            int mergedUserId,
            Origin origin)
        {
            // Searching GetAllWithDeleted lets an account that is already deleted still be merged;
            // an unknown id is ignored without error.
            var userToBeMerged = _localUserRepository.GetAllWithDeleted().FirstOrDefault(u => u.Id == mergedUserId);

            // The Merged check makes the call idempotent: merging the same id a second time
            // triggers no second event.
            if (userToBeMerged != null &&
                !userToBeMerged.Merged)
            {
                userToBeMerged.Merged = true;

                _eventBus.Trigger(new UserAccountMerged(
                    userToMergeTo.Id,
                    mergedUserId,
                    origin));
            }
        }
    }
}
