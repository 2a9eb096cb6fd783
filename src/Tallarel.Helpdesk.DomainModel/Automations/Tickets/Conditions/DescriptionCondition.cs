/*
 * Holds a condition that tests a ticket's description against a list of terms using a
 * ContainsOperator. The terms are kept as one comma-joined string in a private property and split
 * again whenever Argument is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.nVision.Web.DomainCore.Attributes;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class DescriptionCondition : AutomationCondition, ITicketConditionType
    {
        public DescriptionCondition( ContainsOperator @operator, string subject )
        {
            Operator = @operator;
            // Example: " foo, ,bar " splits to " foo", " ", "bar ", drops the blank entry and
            // trims to "foo","bar", stored as "foo,bar". Subject must be non-null here.
            Argument = subject.Split(',').Where(x => !String.IsNullOrWhiteSpace(x)).Select(x => x.TrimStart().TrimEnd());
        }

        protected DescriptionCondition()
        {
        }

        [NonPublicColumn]
        private string DescriptionsInDB { get; set; }

        public IEnumerable<string> Argument
        {
            // The stored string is split without trimming or filtering, so terms set directly
            // through the setter come back as given.
            get => string.IsNullOrEmpty( DescriptionsInDB ) ? Enumerable.Empty<string>() : DescriptionsInDB.Split(',');
            set => DescriptionsInDB = value == null ? null : string.Join( ",", value );
        }

        public ContainsOperator Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketDescription;
    }
}
