/*
 * Domain event for a change to a user's enabled state. IsEnabled and IsDisabled are both derived
 * from Enable, so they are always opposite.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserEnableChanged : IDomainEvent
    {
        public UserEnableChanged(int userId, bool enable)
        {
            UserId = userId;
            Enable = enable;
        }

        public bool Enable { get; }

        public bool IsDisabled { get { return !Enable; } }

        public bool IsEnabled { get { return Enable; } }

        public int UserId { get; }
    }
}
