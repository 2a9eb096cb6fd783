/*
 * Domain event for a changed user, holding its id and the origin of the change. The Origin
 * argument is stored in an OriginSnapshot property.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserUpdated : IDomainEvent
    {
        public UserUpdated(int userId, Origin origin)
        {
            UserId = userId;
            Origin = origin;
        }

        public OriginSnapshot Origin { get; private set; }

        public int UserId { get; private set; }
    }
}
