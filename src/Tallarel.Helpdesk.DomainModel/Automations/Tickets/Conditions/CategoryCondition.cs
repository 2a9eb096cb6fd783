/*
 * Holds a condition testing a ticket's current category with a DefaultOperatorIs operator. It
 * reports the same TicketCategory type as CategoryChangedCondition; the operator type and class
 * differ.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class CategoryCondition : AutomationCondition, ITicketConditionType
    {
        public CategoryCondition( DefaultOperatorIs @operator, Category category )
        {
            Operator = @operator;
            Argument = category;
        }

        /// <summary>
        /// Protected, so outside code must supply operator and category through the public
        /// constructor.
        /// </summary>
        protected CategoryCondition()
        {
        }

        public virtual Category Argument { get; set; }
        public DefaultOperatorIs Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketCategory;
    }
}
