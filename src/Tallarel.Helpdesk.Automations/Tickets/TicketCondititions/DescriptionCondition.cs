/*
 * Matches tickets whose description contains some or all of a list of keywords. The list is kept
 * as one comma-joined string, so Argument splits it again on every read, and Filter looks for each
 * keyword with a case-sensitive IndexOf search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    /// <summary>
    /// It supports TicketAdded AutomationTrigger
    /// </summary>
    public class DescriptionCondition : Condition, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketDescription; }
        }

        public ContainsOperator Operator { get; set; }
        public IEnumerable<string> Argument
        {
            get
            {
                return
                    (string.IsNullOrEmpty(DescriptionsInDB) ? Enumerable.Empty<string>() : (DescriptionsInDB.Split(new[]{','})));
            }
            // Joining enumerates the assigned sequence at once; a keyword that itself contains a
            // comma reads back as two keywords. Null stores null, which reads back as an empty
            // list.
            set { DescriptionsInDB = value == null ? null : string.Join(",", value); }
        }

        [NonPublicColumn]
        private string DescriptionsInDB { get; set; }

        /// <summary>
        /// Example: subject "printer, ,toner " gives the keywords printer and toner, since blank
        /// pieces are dropped and the rest trimmed; subject must not be null.
        /// </summary>
        public DescriptionCondition(ContainsOperator @operator, string subject)
        {
            Operator = @operator;
            var slice = subject.Split(new[] { ',' });
            Argument = (from x in slice where !string.IsNullOrWhiteSpace(x) select x.TrimStart().TrimEnd()); 
        }

        protected DescriptionCondition()
        {

        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            switch (Operator)
            {
                case ContainsOperator.ContainsAny:
                    // With keywords printer and toner and description "printer jam", ContainsAny
                    // is true, ContainsAll false and NotContainsAny false. An empty keyword list
                    // makes ContainsAny false but the other two true.
                    return (TTarget t) => t is Ticket && Argument.Any(element => (t as Ticket).Description.IndexOf(element) >= 0);
                case ContainsOperator.NotContainsAny:
                    // True only when every keyword is missing.
                    return (TTarget t) => t is Ticket && Argument.All(element => (t as Ticket).Description.IndexOf(element) < 0);
                case ContainsOperator.ContainsAll:
                    return (TTarget t) => t is Ticket && Argument.All(element => (t as Ticket).Description.IndexOf(element) >= 0);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
