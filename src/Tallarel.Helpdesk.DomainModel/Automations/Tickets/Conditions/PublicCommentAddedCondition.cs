/*
 * Holds a condition that fires when a public comment is added, with an AddedOperator and an
 * optional UserRoleHd role. Type is TicketPublicComment, distinct from the internal-comment
 * condition.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class PublicCommentAddedCondition : AutomationCondition, ITicketConditionType
    {
        public PublicCommentAddedCondition( AddedOperator @operator, UserRoleHd ? userRole )
        {
            Operator = @operator;
            Argument = userRole;
        }

        protected PublicCommentAddedCondition()
        {
        }

        /// <summary>
        /// Nullable; a null role passed in is kept as null.
        /// </summary>
        public UserRoleHd? Argument { get; set; }
        public AddedOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketPublicComment;
    }
}
