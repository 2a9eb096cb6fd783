/*
 * Converts a domain Origin into a REST Origin holding its type, an optional automation run id, an
 * assignment summary and a user.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.Resources
{
    public class Origin
    {
        public string AutomationRunId { get; set; }

        [Required]
        public OriginType OriginType { get; set; }

        public SimpleTicketAssignment TicketAssignment { get; set; }

        public User User { get; set; }
    }

    public static class OriginExtensions
    {
        public static Origin ToRest(this Tallarel.Helpdesk.DomainModel.Origin e)
        {
            // A null AutomationRunId stays null, and any other value becomes its string form. A
            // null TicketAssignment maps to null, while a present one is flattened to its id
            // string, Deleted and IsActive. User goes through its own ToRest with no null check
            // here.
            var origin = new Origin
            {
                OriginType = e.Type,
                AutomationRunId = e.AutomationRunId?.ToString(),
                TicketAssignment = e.TicketAssignment == null
                    ? null
                    : new SimpleTicketAssignment
                    {
                        Id = e.TicketAssignment.Id.ToString(),
                        Deleted = e.TicketAssignment.Deleted,
                        IsActive = e.TicketAssignment.IsActive,
                    },
                User = e.User.ToRest(),
            };

            return origin;
        }
    }
}
