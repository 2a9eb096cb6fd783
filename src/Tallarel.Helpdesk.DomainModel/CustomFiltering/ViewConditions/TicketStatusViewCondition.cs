/*
 * Condition on ticket status that stores the chosen statuses as one semicolon-delimited string in
 * StatusAsString. Argument is a computed view over that string, so each read parses it again and
 * each write replaces it whole.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketStatusViewCondition : ViewCondition
    {
        private const string Delimiter = ";";

        public ICollection<TicketStatus> Argument
        {
            get
            {
                // Splits on the semicolon, drops empty pieces and parses each name as a
                // TicketStatus. For statuses A and B the stored text "A;B" reads back as an array
                // of A then B, and a name that is not a TicketStatus makes Enum.Parse throw.
                return StatusAsString.Split(new string[] { Delimiter }, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => (TicketStatus)System.Enum.Parse(typeof(TicketStatus), s)).ToArray();
            }
            set
            {
                StatusAsString = string.Join(Delimiter, value.Select(s => s.ToString()));
            }
        }

        public StatusOperator Operator { get; set; }

        public string StatusAsString { get; set; }

        public override Subject Subject => Subject.Status;

        public override ViewCondition CloneWithNewId()
        {
            // Going through the getter and then the setter gives the clone its own newly built
            // string, rather than a collection shared with the source.
            return new TicketStatusViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketStatusViewCondition()
        {
        }
    }
}
