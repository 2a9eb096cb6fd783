/*
 * Holds the operator and category Guid of a rule checked against a Ticket's current category,
 * reporting the TicketCategory type. Filter cannot be used; CategoryConditionExtend, registered
 * for this type in AllConditionExtends, produces the predicate instead.
 */
using System;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Categories;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    /// <summary>
    /// It supports TicketAdded AutomationTrigger
    /// </summary>
    public class CategoryCondition : Condition, ITicketConditionType, IExtendedCondition
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketCategory; }
        }

        public DefaultOperatorIs Operator { get; set; }

        /// <summary>
        /// Guid.Empty when the factory received a null argument.
        /// </summary>
        public Guid Argument { get; set; }

        public CategoryCondition(DefaultOperatorIs @operator, Guid subject)
        {
            Operator = @operator;
            Argument = subject;
        }

        protected CategoryCondition()
        {

        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            throw new NotSupportedException("Use condition extend instead");
        }
    }
}
