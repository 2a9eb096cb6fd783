/*
 * Marks a metric event as triggered by a user leaving a user group. The constructor assigns a new
 * Guid and the UserRemovedFromUserGroup origin type, and stores both the removed user and the
 * group.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class UserRemovedFromUserGroupOrigin : TicketMetricEventOrigin
    {
        public UserRemovedFromUserGroupOrigin(User userRemoved, UserGroup fromUserGroup)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.UserRemovedFromUserGroup;
            UserRemoved = userRemoved;
            FromUserGroup = fromUserGroup;
        }

        private UserRemovedFromUserGroupOrigin()
        {
        }

        public virtual UserGroup FromUserGroup { get; set; }
        public virtual User UserRemoved { get; set; }
    }
}
