/*
 * Builds an expression predicate over a generic target, a ticket or a ticket event, from a
 * subject-changed condition. The phrases are lower-cased once when the filter is built, and each
 * contains lambda lower-cases the subject at test time, so both sides of the comparison ignore
 * case. An unhandled operator throws ArgumentOutOfRangeException at build time.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Subject
{
    internal class FromSubjectChangedConditionFilterBuilder : AFilterBuilder<SubjectChangedCondition>
    {
        /// <summary>
        /// Changed and NotChanged look at subject-change events only; the contains operators look
        /// for the phrases, ignoring letter case, in the current subject of a ticket or of an
        /// event's ticket. NotContainsAny matches when no phrase is present.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(SubjectChangedCondition condition)
        {
            // ToArray fixes the lowered phrases in one array that every lambda below captures.
            // With phrases Printer and VPN, a subject VPN down lowers to vpn down, so ContainsAny
            // matches and ContainsAll does not.
            var phrases = condition.Argument.Select(phrase => phrase.ToLower()).ToArray();
            switch (condition.Operator)
            {
                case SimpleChangedWithContainsOperator.Changed:
                    return t => t is TicketSubjectChangedEvent;
                case SimpleChangedWithContainsOperator.NotChanged:
                    return t => !(t is TicketSubjectChangedEvent);
                case SimpleChangedWithContainsOperator.ContainsAny:
                    return t => (t is Ticket && phrases.Any(phrase => (t as Ticket).Subject.ToLower().Contains(phrase)))
                                || (t is TicketEvent && phrases.Any(phrase => (t as TicketEvent).Ticket.Subject.ToLower().Contains(phrase)));
                // With an empty phrase list Any is false, so this matches every ticket and every
                // event, while ContainsAny matches none.
                case SimpleChangedWithContainsOperator.NotContainsAny:
                    return t => (t is Ticket && !phrases.Any(phrase => (t as Ticket).Subject.ToLower().Contains(phrase)))
                                || (t is TicketEvent && !phrases.Any(phrase => (t as TicketEvent).Ticket.Subject.ToLower().Contains(phrase)));
                // All over an empty phrase list is true, so every ticket and every event matches
                // then.
                case SimpleChangedWithContainsOperator.ContainsAll:
                    return t => (t is Ticket && phrases.All(phrase => (t as Ticket).Subject.ToLower().Contains(phrase)))
                                || (t is TicketEvent && phrases.All(phrase => (t as TicketEvent).Ticket.Subject.ToLower().Contains(phrase)));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
