/*
 * Domain event holding a user id and the Origin of the removal, both set by the constructor and
 * read-only outside it.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.Users.DomainEvents
{
    public class UserRemoved: IDomainEvent
    {
        public UserRemoved(int userId, Origin origin)
        {
            UserId = userId;
            Origin = origin;
        }

        public Origin Origin { get; private set; }

        public int UserId { get; private set; }
    }
}
