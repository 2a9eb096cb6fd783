/*
 * Condition on a ticket's subject, evaluated against ticket events. Filter picks a predicate by
 * Operator: it either tests whether the event is a subject change, or tests the event ticket's
 * current subject against the stored terms. The terms are kept as one comma-joined private string
 * and rebuilt by splitting on each read of Argument, so a predicate already built sees later
 * changes to the terms.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    /// <summary>
    /// Subject ... has changed
    /// </summary>
    public class SubjectChangedCondition : Condition, IEntity<Guid>, ITicketConditionType
    {
        /// <summary>
        /// TicketSubject is also the Type of SubjectCondition, so this tag alone does not tell the
        /// two conditions apart.
        /// </summary>
        public TicketConditionType Type => TicketConditionType.TicketSubject;

        public SimpleChangedWithContainsOperator Operator { get; set; }

        [NonPublicColumn]
        private string SubjectsInDB { get; set; }
        /// <summary>
        /// The round trip depends on the terms holding no commas, which the constructor ensures by
        /// splitting on them. An empty list is stored as an empty string and reads back as empty.
        /// </summary>
        public IEnumerable<string> Argument
        {
            get
            {
                return !string.IsNullOrEmpty(SubjectsInDB) ? SubjectsInDB.Split(',') : Enumerable.Empty<string>();
            }

            set
            {
                SubjectsInDB = value == null ? null : string.Join(",", value);
            }
        }

        /// <summary>
        /// Example: " a, ,b " yields the terms "a" and "b"; null or empty input yields no terms.
        /// </summary>
        public SubjectChangedCondition(SimpleChangedWithContainsOperator @operator, string subject)
        {
            Operator = @operator;
            if (!string.IsNullOrEmpty(subject))
            {
                var subjectSplitted = subject.Split(',');
                Argument = subjectSplitted.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.TrimStart().TrimEnd());
            }
            else
            {
                Argument = Enumerable.Empty<string>();
            }
        }

        protected SubjectChangedCondition()
        {
        }

        public override Func<T, bool> Filter<T>()
        {
            // I am aware it can be done by normal if-elses, but following format is prettier :)
            switch (Operator)
            {
                case SimpleChangedWithContainsOperator.Changed:
                    return t => t is TicketSubjectChangedEvent;
                case SimpleChangedWithContainsOperator.NotChanged:
                    // This holds for any target that is not a subject change event, including
                    // objects that are not ticket events at all.
                    return t => !(t is TicketSubjectChangedEvent);
                case SimpleChangedWithContainsOperator.ContainsAny:
                    // With no terms, ContainsAny is false and NotContainsAny and ContainsAll are
                    // true. The match is culture-sensitive and case-sensitive.
                    return t => t is TicketEvent && Argument.Any(element => (t as TicketEvent).Ticket.Subject.IndexOf(element) >= 0);
                case SimpleChangedWithContainsOperator.NotContainsAny:
                    return t => t is TicketEvent && Argument.All(element => (t as TicketEvent).Ticket.Subject.IndexOf(element) < 0);
                case SimpleChangedWithContainsOperator.ContainsAll:
                    return t => t is TicketEvent && Argument.All(element => (t as TicketEvent).Ticket.Subject.IndexOf(element) >= 0);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
