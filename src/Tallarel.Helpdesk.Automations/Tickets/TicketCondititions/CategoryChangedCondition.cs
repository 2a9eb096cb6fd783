/*
 * Holds the operator and category Guid of a category rule that the factory creates for the
 * TicketUpdated trigger. It reports the same TicketCategory type as CategoryCondition and is not
 * evaluated by itself: CategoryChangedConditionExtend, found through AllConditionExtends by this
 * class's type, builds the predicate from Operator and Argument.
 */
using System;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class CategoryChangedCondition : Condition, ITicketConditionType, IExtendedCondition
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketCategory; }
        }

        public FullChangedWithDefaultOperator Operator { get; set; }

        public Guid Argument { get; set; }

        public CategoryChangedCondition(FullChangedWithDefaultOperator @operator, Guid subject)
        {
            Operator = @operator;
            Argument = subject;
        }

        protected CategoryChangedCondition()
        {

        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            throw new NotSupportedException("Use condition extend instead");
        }
    }
}
