/*
 * Condition on creation date whose Argument is an int rather than a DateTime. It reports the same
 * CreationDate subject as TicketCreationDateViewCondition, so only the class type tells the two
 * apart.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketCreationWithinRangeViewCondition : ViewCondition
    {
        public int Argument { get; set; }
        public DateOperator Operator { get; set; }
        public override Subject Subject => Subject.CreationDate;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketCreationWithinRangeViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketCreationWithinRangeViewCondition()
        {
        }
    }
}
