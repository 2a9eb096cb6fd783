/*
 * Holds a condition on a ticket's priority changing, with an operator that allows change, default
 * and comparison forms. Type is TicketPriority, shared with PriorityCondition.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class PriorityChangedCondition : AutomationCondition, ITicketConditionType
    {
        public PriorityChangedCondition( FullChangedWithDefaultAndComparisionOperator @operator, Priority priority )
        {
            Operator = @operator;
            Argument = priority;
        }

        protected PriorityChangedCondition()
        {
        }

        /// <summary>
        /// The priority the operator compares against.
        /// </summary>
        public virtual Priority Argument { get; set; }
        public FullChangedWithDefaultAndComparisionOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketPriority;
    }
}
