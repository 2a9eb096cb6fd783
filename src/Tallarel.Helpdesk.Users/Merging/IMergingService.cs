/*
 * Internal contract for merging one user into another. The target is given either by id or as a
 * User object, and each call also takes an Origin.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users.Merging
{
    interface IMergingService
    {
        void MergeUsers(int mergeUserToId, int mergedUserId, Origin origin);

        void MergeUsers(User userToMergeTo, int mergedUserId, Origin origin);
    }
}
