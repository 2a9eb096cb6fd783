/*
 * Holds a condition comparing a ticket's current priority with a ComparisionOperator. It reports
 * TicketPriority, as PriorityChangedCondition does; the operator type differs.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class PriorityCondition : AutomationCondition, ITicketConditionType
    {
        public PriorityCondition( ComparisionOperator @operator, Priority priority )
        {
            Operator = @operator;
            Argument = priority;
        }

        protected PriorityCondition()
        {
        }

        /// <summary>
        /// The priority on the other side of the comparison.
        /// </summary>
        public virtual Priority Argument { get; set; }
        public ComparisionOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketPriority;
    }
}
