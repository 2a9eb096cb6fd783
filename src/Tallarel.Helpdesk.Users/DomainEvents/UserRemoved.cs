/*
 * Domain event for a removed user, holding its id and an origin snapshot. It also implements
 * IChatDomainEvent, so it can be handled wherever chat events are accepted.
 */
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserRemoved : IDomainEvent, IChatDomainEvent
    {
        public UserRemoved(int userId, Origin origin)
        {
            UserId = userId;
            Origin = origin;
        }

        public OriginSnapshot Origin { get; private set; }

        public int UserId { get; private set; }
    }
}
