/*
 * Builds an expression predicate over a generic target from a subject condition, lower-casing the
 * phrases once at build time and the ticket's subject at each test; an unhandled operator throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Subject
{
    internal class FromSubjectConditionFilterBuilder : AFilterBuilder<SubjectCondition>
    {
        /// <summary>
        /// Looks for the condition's phrases in a ticket's subject, ignoring letter case; targets
        /// that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(SubjectCondition condition)
        {
            // With phrases Disk and Full lowered to disk and full, a subject Disk almost full
            // matches both ContainsAny and ContainsAll.
            var phrases = condition.Argument.Select(phrase => phrase.ToLower()).ToArray();
            switch (condition.Operator)
            {
                case ContainsOperator.ContainsAny:
                    return t => t is Ticket && phrases.Any(phrase => (t as Ticket).Subject.ToLower().Contains(phrase));
                case ContainsOperator.NotContainsAny:
                    // With no phrases, this case and ContainsAll both match every ticket, while
                    // ContainsAny matches none.
                    return t => t is Ticket && !phrases.Any(phrase => (t as Ticket).Subject.ToLower().Contains(phrase));
                case ContainsOperator.ContainsAll:
                    return t => t is Ticket && phrases.All(phrase => (t as Ticket).Subject.ToLower().Contains(phrase));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
