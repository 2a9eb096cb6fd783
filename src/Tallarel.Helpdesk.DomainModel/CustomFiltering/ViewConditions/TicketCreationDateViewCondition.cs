/*
 * Condition comparing a ticket's creation date with one DateTime through a DateOperator. The clone
 * copies both values and gets a fresh Id. TicketCreationWithinRangeViewCondition reports the same
 * Subject.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketCreationDateViewCondition : ViewCondition
    {
        public DateTime Argument { get; set; }
        public DateOperator Operator { get; set; }
        public override Subject Subject => Subject.CreationDate;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketCreationDateViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketCreationDateViewCondition()
        {
        }
    }
}
