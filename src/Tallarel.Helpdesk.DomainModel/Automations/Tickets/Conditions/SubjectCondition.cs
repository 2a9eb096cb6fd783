/*
 * Holds a condition that tests a ticket's current subject against a list of terms using a
 * ContainsOperator. Argument exposes the terms as a sequence but stores them as one comma-joined
 * string in a private property. Type is TicketSubject, shared with SubjectChangedCondition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.nVision.Web.DomainCore.Attributes;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class SubjectCondition : AutomationCondition, ITicketConditionType
    {
        public SubjectCondition( ContainsOperator @operator, string subject )
        {
            Operator = @operator;
            // Splits on commas, drops blank entries and trims each one. A null or empty subject
            // gives no terms, as in SubjectChangedCondition.
            Argument = string.IsNullOrEmpty(subject) ? Enumerable.Empty<string>() : subject.Split(',').Where(x => !String.IsNullOrWhiteSpace(x)).Select(x => x.TrimStart().TrimEnd());
        }

        protected SubjectCondition()
        {
        }

        /// <summary>
        /// The only stored form of the terms; Argument reads and writes through it.
        /// </summary>
        [NonPublicColumn]
        private string SubjectsInDB { get; set; }

        public IEnumerable<string> Argument
        {
            // Split without trimming, so values written straight to the setter come back
            // unchanged, e.g. ["a","","b"] gives "a,,b" and then "a","","b".
            get => string.IsNullOrEmpty( SubjectsInDB ) ? Enumerable.Empty<string>() : SubjectsInDB.Split(',');
            // Null clears the stored string; the joined form is built at once, so the lazy
            // sequence from the constructor is evaluated here.
            set => SubjectsInDB = value == null ? null : string.Join( ",", value );
        }

        public ContainsOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketSubject;
    }
}
