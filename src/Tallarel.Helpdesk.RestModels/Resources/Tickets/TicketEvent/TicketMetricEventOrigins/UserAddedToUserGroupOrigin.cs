/*
 * Metric event origin naming the user who was added and the user group they joined, both marked
 * Required, on top of the inherited type and Id.
 */
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class UserAddedToUserGroupOrigin : TicketMetricEventOrigin
    {
        [Required]
        public UserGroup ToUserGroup { get; set; }

        [Required]
        public User UserAdded { get; set; }
    }
}
