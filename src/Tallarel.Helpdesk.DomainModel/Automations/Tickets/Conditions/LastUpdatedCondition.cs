/*
 * Holds a condition on how long ago a ticket was last updated: a ScheduleTimeOperator plus an
 * integer amount. Type reports LastTicketUpdated.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class LastUpdatedCondition : AutomationCondition, ITicketConditionType
    {
        public LastUpdatedCondition( ScheduleTimeOperator @operator, int value )
        {
            Operator = @operator;
            Argument = value;
        }

        protected LastUpdatedCondition()
        {
        }

        /// <summary>
        /// Stored as given; the constructor does no range check.
        /// </summary>
        public int Argument { get; set; }
        public ScheduleTimeOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.LastTicketUpdated;
    }
}
