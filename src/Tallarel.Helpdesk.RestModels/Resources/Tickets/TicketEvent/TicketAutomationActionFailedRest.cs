/*
 * Holds the REST models for a failed automation action: the event carries the action and the
 * automation it belongs to, plus a list of errors, each with an error type and a user argument.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Automation;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketAutomationActionError
    {
        [Required]
        public TicketAutomationActionErrorType Type { get; set; }

        [Required]
        public User Argument { get; set; }
    }

    public class TicketAutomationActionFailedRest : TicketEventRest
    {
        public TicketAutomationActionFailedRest() : base(TicketEventType.AutomationActionFailed) { }

        [Required]
        public Action Action { get; set; }

        [Required]
        public AutomationSimple Automation { get; set; }

        /// <summary>
        /// Errors has no [Required] attribute, so it may be null.
        /// </summary>
        public TicketAutomationActionError[] Errors { get; set; }
    }
}
