/*
 * Domain event describing an account merge. It carries the user id, the merged user's id and an
 * OriginSnapshot, all set only in the constructor.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserAccountMerged : IDomainEvent
    {
        public UserAccountMerged(int userId, int mergedUserId, OriginSnapshot origin)
        {
            UserId = userId;
            MergedUserId = mergedUserId;
            Origin = origin;
        }

        public int MergedUserId { get; private set; }
        
        public OriginSnapshot Origin { get; private set; }

        public int UserId { get; private set; }
    }
}
