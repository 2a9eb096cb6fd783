/*
 * Condition on ticket subject text, stored as one comma-separated string. Strings splits it on
 * commas and trims each piece, so "foo, bar" yields foo and bar. Empty pieces are kept, and the
 * clone copies only the string and the operator.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketSubjectViewCondition : ViewCondition
    {
        public string CommaSeparatedStrings { get; set; }
        public SubjectOperator Operator { get; set; }

        public IEnumerable<string> Strings => CommaSeparatedStrings.Split(',').Select(s => s.Trim());

        public override Subject Subject => Subject.Subject;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketSubjectViewCondition
            {
                CommaSeparatedStrings = CommaSeparatedStrings,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketSubjectViewCondition()
        {
        }
    }
}
