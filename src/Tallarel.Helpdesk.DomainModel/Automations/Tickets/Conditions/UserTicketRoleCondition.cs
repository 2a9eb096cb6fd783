/*
 * Holds a condition on the updating user's role on the ticket, with an OperatorIsTicketRole
 * operator and a UserTicketRole value. Type reports UpdaterTicketRole.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class UserTicketRoleCondition : AutomationCondition, ITicketConditionType
    {
        public UserTicketRoleCondition( OperatorIsTicketRole @operator, UserTicketRole argument )
        {
            Operator = @operator;
            Argument = argument;
        }

        protected UserTicketRoleCondition()
        {
        }

        /// <summary>
        /// The ticket role the operator compares with.
        /// </summary>
        public UserTicketRole Argument { get; set; }
        public OperatorIsTicketRole Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.UpdaterTicketRole;
    }
}
