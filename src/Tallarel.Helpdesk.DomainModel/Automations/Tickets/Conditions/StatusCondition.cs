/*
 * Holds a condition testing a ticket's current status with an OperatorIs operator and a required
 * status. Type is TicketStatus, as in StatusChangedCondition.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class StatusCondition : AutomationCondition, ITicketConditionType
    {
        public StatusCondition( OperatorIs @operator, TicketStatus subject )
        {
            Operator = @operator;
            Argument = subject;
        }

        protected StatusCondition()
        {
        }

        /// <summary>
        /// Not nullable, so a status is always present.
        /// </summary>
        public TicketStatus Argument { get; set; }
        public OperatorIs Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketStatus;
    }
}
