/*
 * Domain event naming two user ids, UserId and MergedUserId, plus the Origin of the change;
 * private setters leave them fixed outside the class.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.Users.DomainEvents
{
    public class UserAccountMerged: IDomainEvent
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
