/*
 * Builds an expression predicate over a generic target, a ticket or a ticket event, from a
 * requester-changed condition. The user id is read once and captured, and each operator maps to
 * one lambda that checks the target's runtime type before casting it. The change operators read
 * OldRequester and NewRequester from the event, while the Is family reads Requester from the
 * ticket itself or from the event's Ticket.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Requester
{
    internal class FromRequesterChangedConditionFilterBuilder : AFilterBuilder<RequesterChangedCondition>
    {
        /// <summary>
        /// The change operators match requester-change events only, by the old or new requester (none
        /// counts as other than the user); Is, IsNot, IsSet and IsNotSet test the current requester
        /// of a ticket, or of an event's ticket.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(RequesterChangedCondition condition)
        {
            // Null when the condition has no user, in which case ChangedTo, ChangedFrom and Is
            // compare requester Ids against null.
            var userId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case FullChangedWithSetOperator.Changed:
                    return t => t is TicketRequesterChangedEvent;
                case FullChangedWithSetOperator.NotChanged:
                    // Tickets and events of every other kind match.
                    return t => !(t is TicketRequesterChangedEvent);
                case FullChangedWithSetOperator.ChangedTo:
                    return t => t is TicketRequesterChangedEvent && (t as TicketEvent).NewRequester != null && (t as TicketEvent).NewRequester.Id == userId;
                case FullChangedWithSetOperator.ChangedToOtherThan:
                    // Written as null-or-different, this is the exact negation of the ChangedTo
                    // test inside the event check: with condition user U, a change to V or to no
                    // requester matches, while a change to U does not.
                    return t => t is TicketRequesterChangedEvent && ((t as TicketEvent).NewRequester == null || (t as TicketEvent).NewRequester.Id != userId);
                case FullChangedWithSetOperator.ChangedFrom:
                    return t => t is TicketRequesterChangedEvent && (t as TicketEvent).OldRequester != null && (t as TicketEvent).OldRequester.Id == userId;
                case FullChangedWithSetOperator.ChangedFromOtherThan:
                    return t => t is TicketRequesterChangedEvent && ((t as TicketEvent).OldRequester == null || (t as TicketEvent).OldRequester.Id != userId);
                // Only the new requester is tested, so a change from user A to user B matches, as
                // well as a change from no requester to A.
                case FullChangedWithSetOperator.ChangedToSet:
                    return t => t is TicketRequesterChangedEvent && (t as TicketEvent).NewRequester != null;
                case FullChangedWithSetOperator.ChangedToNotSet:
                    return t => t is TicketRequesterChangedEvent && (t as TicketEvent).NewRequester == null;
                case FullChangedWithSetOperator.Is:
                    return t => (t is Ticket && (t as Ticket).Requester != null && (t as Ticket).Requester.Id == userId)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Requester != null && (t as TicketEvent).Ticket.Requester.Id == userId);
                case FullChangedWithSetOperator.IsNot:
                    // Each branch negates the matching Is branch, so a ticket with no requester
                    // matches.
                    return t => (t is Ticket && ((t as Ticket).Requester == null || (t as Ticket).Requester.Id != userId))
                                || (t is TicketEvent && ((t as TicketEvent).Ticket.Requester == null || (t as TicketEvent).Ticket.Requester.Id != userId));
                case FullChangedWithSetOperator.IsSet:
                    return t => (t is Ticket && (t as Ticket).Requester != null)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Requester != null);
                case FullChangedWithSetOperator.IsNotSet:
                    return t => (t is Ticket && (t as Ticket).Requester == null)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Requester == null);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
