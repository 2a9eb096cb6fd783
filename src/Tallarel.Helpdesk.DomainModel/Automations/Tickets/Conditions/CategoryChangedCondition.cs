/*
 * Holds a condition on a ticket's category changing: a FullChangedWithDefaultOperator and the
 * category to test. Type is TicketCategory, the same as CategoryCondition's, so only the class and
 * operator type tell the two apart.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class CategoryChangedCondition : AutomationCondition, ITicketConditionType
    {
        public CategoryChangedCondition( FullChangedWithDefaultOperator @operator, Category category )
        {
            Operator = @operator;
            Argument = category;
        }

        /// <summary>
        /// Leaves operator and argument at defaults; only this class and subclasses can call it.
        /// </summary>
        protected CategoryChangedCondition()
        {
        }

        public virtual Category Argument { get; set; }
        public FullChangedWithDefaultOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketCategory;
    }
}
