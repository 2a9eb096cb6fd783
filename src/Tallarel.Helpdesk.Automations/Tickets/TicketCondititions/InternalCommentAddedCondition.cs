/*
 * Tests whether a ticket event is an internal comment, optionally one written by a given user
 * role. Any positive match needs a TicketCommentAddedEvent with IsInternal set, and Argument is
 * read only by the two role operators.
 */
using System;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class InternalCommentAddedCondition : Condition, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketInternalComment; }
        }

        public AddedOperator Operator { get; set; }

        public UserRole? Argument { get; set; }
        
        public InternalCommentAddedCondition(AddedOperator @operator, UserRole? userRole)
        {
            Operator = @operator;
            Argument = userRole;
        }

        protected InternalCommentAddedCondition()
        {

        }
        
        public override Func<TTarget, bool> Filter<TTarget>()
        {
            switch (Operator)
            {
                case AddedOperator.Added:
                    return (TTarget t) => t is TicketCommentAddedEvent && (t as TicketCommentAddedEvent).IsInternal;

                case AddedOperator.NotAdded:
                    // True for any target that is not a comment event and for a non-internal
                    // comment, so it is the exact negation of Added.
                    return (TTarget t) => !(t is TicketCommentAddedEvent) || !(t as TicketCommentAddedEvent).IsInternal;

                // Both role operators need an internal comment with a non-null User; without one,
                // AddedBy and NotAddedBy are both false, so NotAddedBy is not the negation of
                // AddedBy. Example: a public comment fails both.
                case AddedOperator.AddedBy:
                    return (TTarget t) => t is TicketCommentAddedEvent && (t as TicketCommentAddedEvent).IsInternal && (t as TicketCommentAddedEvent).User != null &&
                                          (t as TicketCommentAddedEvent).User.UserRole == Argument;

                case AddedOperator.NotAddedBy:
                    return (TTarget t) => t is TicketCommentAddedEvent && (t as TicketCommentAddedEvent).IsInternal && (t as TicketCommentAddedEvent).User != null &&
                                          (t as TicketCommentAddedEvent).User.UserRole != Argument;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
