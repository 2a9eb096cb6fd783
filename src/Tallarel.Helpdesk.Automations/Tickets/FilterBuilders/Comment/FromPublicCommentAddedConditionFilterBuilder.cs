using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Comment
{
    internal class FromPublicCommentAddedConditionFilterBuilder : AFilterBuilder<PublicCommentAddedCondition>
    {
        /// <summary>
        /// Matches comment events that are not internal, by the Helpdesk role of their author for
        /// AddedBy and NotAddedBy; a comment with no author matches neither of those. NotAdded is
        /// the negation of Added, so it matches every other event.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(PublicCommentAddedCondition condition)
        {
            var role = condition.Argument;
            switch (condition.Operator)
            {
                case AddedOperator.Added:
                    return t => t is TicketCommentAddedEvent && (t as TicketEvent).IsInternal != true;
                case AddedOperator.NotAdded:
                    return t => !(t is TicketCommentAddedEvent) || (t as TicketEvent).IsInternal == true;
                case AddedOperator.AddedBy:
                    return t => t is TicketCommentAddedEvent && (t as TicketEvent).IsInternal != true
                                && (t as TicketEvent).User != null && (t as TicketEvent).User.UserRoleHd == role;
                case AddedOperator.NotAddedBy:
                    return t => t is TicketCommentAddedEvent && (t as TicketEvent).IsInternal != true
                                && (t as TicketEvent).User != null && (t as TicketEvent).User.UserRoleHd != role;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
