/*
 * Holds a condition on a ticket's status changing, pairing a FullChangedWithIsOperator with an
 * optional status. Type is TicketStatus, shared with StatusCondition, whose argument is not
 * nullable.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class StatusChangedCondition : AutomationCondition, ITicketConditionType
    {
        public StatusChangedCondition( FullChangedWithIsOperator @operator, TicketStatus? subject )
        {
            Operator = @operator;
            Argument = subject;
        }

        protected StatusChangedCondition()
        {
        }

        /// <summary>
        /// Nullable; the constructor passes null through unchanged.
        /// </summary>
        public TicketStatus ? Argument { get; set; }
        public FullChangedWithIsOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketStatus;
    }
}
