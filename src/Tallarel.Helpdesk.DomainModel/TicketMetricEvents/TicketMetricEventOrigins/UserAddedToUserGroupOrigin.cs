/*
 * Marks a metric event as triggered by a user joining a user group. The constructor assigns a new
 * Guid and the UserAddedToUserGroup origin type, and stores both the user and the group.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class UserAddedToUserGroupOrigin : TicketMetricEventOrigin
    {
        public UserAddedToUserGroupOrigin(User userAdded, UserGroup toUserGroup)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.UserAddedToUserGroup;
            UserAdded = userAdded;
            ToUserGroup = toUserGroup;
        }

        private UserAddedToUserGroupOrigin()
        {
        }

        public virtual UserGroup ToUserGroup { get; set; }
        public virtual User UserAdded { get; set; }
    }
}
