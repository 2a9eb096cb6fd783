/*
 * Metric event origin naming the user who was removed and the user group they left, both marked
 * Required, on top of the inherited type and Id.
 */
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class UserRemovedFromUserGroupOrigin : TicketMetricEventOrigin
    {
        [Required]
        public UserGroup FromUserGroup { get; set; }

        [Required]
        public User UserRemoved { get; set; }
    }
}
