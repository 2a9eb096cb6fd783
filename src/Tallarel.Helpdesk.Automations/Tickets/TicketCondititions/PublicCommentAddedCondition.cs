/*
 * Builds and evaluates an automation condition on whether a ticket update added a public comment,
 * optionally by a given user role. The factory parses operator and argument text into a
 * PublicCommentAddedCondition. Filter then returns a predicate over event objects, where only
 * TicketCommentAddedEvent instances that are not internal count as public comments.
 */
using System;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Tickets;
using Condition = Tallarel.Helpdesk.DomainModel.Automations.Condition;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class PublicCommentAddedConditionFactory : ISingleConditionFactory<string>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // Only the TicketUpdated trigger is accepted; any other trigger throws
            // NotSupportedException.
            switch (trigger)
            {
                case AutomationTrigger.TicketUpdated:
                    // Enum.Parse ignores case here and throws if the text names no member; a null
                    // argument becomes a null role instead of being parsed.
                    return
                        new PublicCommentAddedCondition((AddedOperator)Enum.Parse(typeof(AddedOperator), @operator, true),
                            argument == null ? (UserRole?)null : (UserRole)Enum.Parse(typeof(UserRole), argument, true));
                default:
                    throw new NotSupportedException();
            }
        }
    }

    public class PublicCommentAddedCondition : Condition, IEntity<Guid>, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get
            {
                return TicketConditionType.TicketPublicComment;
            }
        }

        public AddedOperator Operator { get; set; }

        public UserRole? Argument { get; set; }

        public PublicCommentAddedCondition(AddedOperator @operator, UserRole? userRole)
        {
            Operator = @operator;
            Argument = userRole;
        }

        /// <summary>
        /// Leaves Operator at its default enum value and Argument null.
        /// </summary>
        protected PublicCommentAddedCondition()
        {
        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            switch (Operator)
            {
                case AddedOperator.Added:
                    return t => t is TicketCommentAddedEvent && !(t as TicketCommentAddedEvent).IsInternal;
                case AddedOperator.NotAdded:
                    // The exact complement of Added: any non-comment target or any internal
                    // comment matches.
                    return t => !(t is TicketCommentAddedEvent) || (t as TicketCommentAddedEvent).IsInternal;
                case AddedOperator.AddedBy:
                    // Comments with no User match neither AddedBy nor NotAddedBy, so these two are
                    // not complements of each other.
                    return t => t is TicketCommentAddedEvent && !(t as TicketCommentAddedEvent).IsInternal && (t as TicketCommentAddedEvent).User != null && (t as TicketCommentAddedEvent).User.UserRole == Argument;
                case AddedOperator.NotAddedBy:
                    return t => t is TicketCommentAddedEvent && !(t as TicketCommentAddedEvent).IsInternal && (t as TicketCommentAddedEvent).User != null && (t as TicketCommentAddedEvent).User.UserRole != Argument;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Exposes the Id inherited from Condition as the entity key.
        /// </summary>
        Guid IEntity<Guid>.Id => base.Id;
    }
}
