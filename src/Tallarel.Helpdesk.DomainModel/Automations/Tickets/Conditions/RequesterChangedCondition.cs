/*
 * Holds a condition on a ticket's requester changing, using a FullChangedWithSetOperator and a
 * user. Type is TicketRequester, the same as RequesterCondition's, so class and operator type
 * distinguish them.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class RequesterChangedCondition : AutomationCondition, ITicketConditionType
    {
        public RequesterChangedCondition( FullChangedWithSetOperator @operator, User requester )
        {
            Operator = @operator;
            Argument = requester;
        }

        protected RequesterChangedCondition()
        {
        }

        /// <summary>
        /// The user the operator refers to.
        /// </summary>
        public virtual User Argument { get; set; }
        public FullChangedWithSetOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketRequester;
    }
}
