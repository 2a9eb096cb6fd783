/*
 * Holds a condition testing a ticket's current requester with a FullOperatorIs operator and a
 * user. It shares the TicketRequester type with RequesterChangedCondition.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class RequesterCondition : AutomationCondition, ITicketConditionType
    {
        public RequesterCondition( FullOperatorIs @operator, User requester )
        {
            Operator = @operator;
            Argument = requester;
        }

        protected RequesterCondition()
        {
        }

        /// <summary>
        /// The user compared against the requester.
        /// </summary>
        public virtual User Argument { get; set; }
        public FullOperatorIs Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketRequester;
    }
}
