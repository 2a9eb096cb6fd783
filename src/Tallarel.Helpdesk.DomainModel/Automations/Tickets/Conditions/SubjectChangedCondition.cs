/*
 * Holds a condition on a ticket's subject changing, with a SimpleChangedWithContainsOperator and a
 * list of terms. The terms live in one private comma-joined string that Argument splits on each
 * read and rejoins on each write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.nVision.Web.DomainCore.Attributes;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class SubjectChangedCondition : AutomationCondition, ITicketConditionType
    {
        public SubjectChangedCondition( SimpleChangedWithContainsOperator @operator, string subject )
        {
            Operator = @operator;
            // Null or empty gives no terms; otherwise ", a ,b" becomes "a","b" and is stored as
            // "a,b".
            Argument = string.IsNullOrEmpty(subject) ? Enumerable.Empty<string>() : subject.Split(',').Where(x => !String.IsNullOrWhiteSpace(x)).Select(x => x.TrimStart().TrimEnd());
        }

        protected SubjectChangedCondition()
        {
        }

        [NonPublicColumn]
        private string SubjectsInDB { get; set; }

        public IEnumerable<string> Argument
        {
            // An empty or null stored string reads back as an empty sequence.
            get => string.IsNullOrEmpty( SubjectsInDB ) ? Enumerable.Empty<string>() : SubjectsInDB.Split(',');
            // Assigning null clears the stored string; any other sequence is joined, so a term
            // containing a comma reads back as two terms.
            set => SubjectsInDB = value == null ? null : string.Join( ",", value );
        }

        public SimpleChangedWithContainsOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketSubject;
    }
}
