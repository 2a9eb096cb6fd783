/*
 * Holds a condition that fires when an internal comment is added, pairing an AddedOperator with an
 * optional UserRoleHd role. Its Type is TicketInternalComment.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class InternalCommentAddedCondition : AutomationCondition, ITicketConditionType
    {
        public InternalCommentAddedCondition( AddedOperator @operator, UserRoleHd ? userRole )
        {
            Operator = @operator;
            Argument = userRole;
        }

        protected InternalCommentAddedCondition()
        {
        }

        /// <summary>
        /// Nullable; the constructor stores null unchanged.
        /// </summary>
        public UserRoleHd? Argument { get; set; }
        public AddedOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketInternalComment;
    }
}
