/*
 * Condition comparing a ticket's display id with one integer through a DisplayIdOperator. Both
 * values are plain values copied into the clone, which gets its own new Id.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketDisplayIdViewCondition : ViewCondition
    {
        public int Argument { get; set; }
        public DisplayIdOperator Operator { get; set; }
        public override Subject Subject => Subject.DisplayId;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketDisplayIdViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketDisplayIdViewCondition()
        {
        }
    }
}
