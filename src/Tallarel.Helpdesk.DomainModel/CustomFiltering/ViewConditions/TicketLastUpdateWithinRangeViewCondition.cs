/*
 * Last update condition whose Argument is an int rather than a DateTime. It shares the LastUpdate
 * subject with TicketLastUpdateViewCondition, so code that handles conditions must check the class
 * type, not just Subject.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketLastUpdateWithinRangeViewCondition : ViewCondition
    {
        public int Argument { get; set; }
        public DateOperator Operator { get; set; }
        public override Subject Subject => Subject.LastUpdate;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketLastUpdateWithinRangeViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }

        // ReSharper disable once EmptyConstructor
        public TicketLastUpdateWithinRangeViewCondition()
        {
        }
    }
}
