/*
 * Domain event for a newly added user, holding its id and an origin. The Origin argument is stored
 * in an OriginSnapshot property, so the domain model must allow that assignment.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserAdded : IDomainEvent
    {
        public UserAdded(int userId, Origin origin)
        {
            UserId = userId;
            Origin = origin;
        }

        public OriginSnapshot Origin { get; private set; }

        public int UserId { get; private set; }
    }
}
