/*
 * Holds the REST shape of an assignee change, with the event type fixed by the constructor.
 */
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketAssigneeChangedEventRest : TicketEventRest
    {
        public TicketAssigneeChangedEventRest() : base(TicketEventType.TicketAssigneeChanged) { }

        /// <summary>
        /// Neither assignee property is marked [Required], so either may be null in the payload.
        /// </summary>
        public User NewAssignee { get; set; }

        public User OldAssignee { get; set; }
    }
}
