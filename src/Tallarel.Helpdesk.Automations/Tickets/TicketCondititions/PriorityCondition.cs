/*
 * Holds a comparison operator and priority Guid for a rule on a ticket's priority, reporting the
 * TicketPriority type. Filter throws; the predicate is built instead by the
 * PriorityConditionExtend registered for this type in AllConditionExtends, which receives the
 * priority repository.
 */
using System;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Priorities;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    /// <summary>
    /// It supports TicketAdded AutomationTrigger
    /// </summary>
    public class PriorityCondition : Condition, ITicketConditionType, IExtendedCondition
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketPriority; }
        }

        public ComparisionOperator Operator { get; set; }

        /// <summary>
        /// Guid.Empty when the factory was given a null argument.
        /// </summary>
        public Guid Argument { get; set; }

        public PriorityCondition(ComparisionOperator @operator, Guid subject)
        {
            Operator = @operator;
            Argument = subject;
        }

        protected PriorityCondition()
        {

        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            throw new NotSupportedException("Use condition extend instead");
        } 
    }
}
