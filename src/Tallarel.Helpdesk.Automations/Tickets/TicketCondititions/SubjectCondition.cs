using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Attributes;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    /// <summary>
    /// Subject contains/does not contains any/all
    /// </summary>
    public class SubjectCondition: Condition, IEntity<Guid>, ITicketConditionType
    {
        public TicketConditionType Type => TicketConditionType.TicketSubject;

        public ContainsOperator Operator { get; set; }

        /// <summary>
        /// The terms are stored as one comma-joined string, so a term that itself contains a comma
        /// comes back split into two terms.
        /// </summary>
        [NonPublicColumn]
        private string SubjectsInDB { get; set; }
        /// <summary>
        /// Reads split the stored string on commas. A null or empty stored value yields an empty
        /// sequence rather than null.
        /// </summary>
        public IEnumerable<string> Argument
        {
            get
            {
                return !string.IsNullOrEmpty(SubjectsInDB) ? SubjectsInDB.Split(',') : Enumerable.Empty<string>();
            }
            set
            {
                // Assigning null stores null. An empty sequence stores "", and both read back as
                // no terms.
                SubjectsInDB = value == null ? null : string.Join(",", value);
            }
        }

        /// <summary>
        /// A comma-separated list such as " a, ,b " becomes the terms "a" and "b", with blank pieces
        /// dropped and each piece trimmed; a null subject gives no terms.
        /// </summary>
        public SubjectCondition(ContainsOperator @operator, string subject)
        {
            Operator = @operator;
            var subjectSplitted = (subject ?? string.Empty).Split(',');
            Argument = subjectSplitted.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.TrimStart().TrimEnd());
        }

        protected SubjectCondition()
        {
            
        }

        /// <summary>
        /// Targets that are not a Ticket never match. With no terms, ContainsAny is false and
        /// ContainsAll is true.
        /// </summary>
        public override Func<TTarget, bool> Filter<TTarget>()
        {
            // I am aware it can be done by normal if-elses, but following format is prettier :)
            switch (Operator)
            {
                case ContainsOperator.ContainsAny:
                    // IndexOf without a comparison argument is culture-sensitive and
                    // case-sensitive, so "Printer" does not match "printer".
                    return t => t is Ticket && Argument.Any(element => (t as Ticket).Subject.IndexOf(element) >= 0);
                case ContainsOperator.NotContainsAny:
                    // This holds when every term is absent from the subject.
                    return t => t is Ticket && Argument.All(element => (t as Ticket).Subject.IndexOf(element) < 0);
                case ContainsOperator.ContainsAll:
                    return t => t is Ticket && Argument.All(element => (t as Ticket).Subject.IndexOf(element) >= 0);
                default:
                    throw new ArgumentOutOfRangeException();

            }
        }
    }
}
