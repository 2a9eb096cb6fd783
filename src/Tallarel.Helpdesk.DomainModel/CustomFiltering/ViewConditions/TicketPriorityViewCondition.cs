/*
 * Condition on ticket priority, matching a set of priorities through a PriorityOperator. The clone
 * copies the operator and refers to the same priority collection object, and it gets its own new
 * Id.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketPriorityViewCondition : ViewCondition
    {
        public virtual ICollection<Priority> Argument { get; set; }
        public PriorityOperator Operator { get; set; }
        public override Subject Subject => Subject.Priority;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketPriorityViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketPriorityViewCondition()
        {
        }
    }
}
