/*
 * User change notice with no override, so it goes to the group named by the EventType text alone,
 * with UserId in the payload.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Users
{
    public class UserUpdatedEvent : ASignalREvent
    {
        public readonly int UserId;

        public UserUpdatedEvent(OriginSnapshot origin, int userId)
        {
            UserId = userId;
            Origin = origin;
        }

        public override EventType EventType => EventType.UserUpdated;
    }
}
