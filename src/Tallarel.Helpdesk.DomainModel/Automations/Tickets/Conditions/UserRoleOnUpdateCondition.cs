/*
 * Holds a condition on the role of the user who updates a ticket, using an OperatorIs operator and
 * a UserRoleHd value. Type reports Updater.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class UserRoleOnUpdateCondition : AutomationCondition, ITicketConditionType
    {
        public UserRoleOnUpdateCondition( OperatorIs @operator, UserRoleHd argument )
        {
            Operator = @operator;
            Argument = argument;
        }

        protected UserRoleOnUpdateCondition()
        {
        }

        /// <summary>
        /// Not nullable, unlike the role in the comment-added conditions.
        /// </summary>
        public UserRoleHd Argument { get; set; }
        public OperatorIs Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.Updater;
    }
}
