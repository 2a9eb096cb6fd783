/*
 * Domain event recording a user account merge, carrying UserId, MergedUserId and the Origin of the
 * change. Private setters leave the constructor as the only way to set them.
 */
using Tallarel.SecurityDashboard.DomainModel;

namespace Tallarel.SecurityDashboard.Users.DomainEvents
{
    public class UserAccountMerged : DomainModel.DomainEvents.IDomainEvent
    {
        public UserAccountMerged(int userId, int mergedUserId, Origin origin)
        {
            UserId = userId;
            MergedUserId = mergedUserId;
            Origin = origin;
        }

        public int MergedUserId { get; private set; }
        public Origin Origin { get; private set; }
        public int UserId { get; private set; }
    }
}
