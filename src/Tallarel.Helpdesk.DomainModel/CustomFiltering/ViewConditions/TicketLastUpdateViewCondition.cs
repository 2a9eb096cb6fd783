/*
 * Condition comparing a ticket's last update time with one DateTime through a DateOperator. The
 * clone copies both values and gets a fresh Id. The within-range variant reports the same
 * LastUpdate subject.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketLastUpdateViewCondition : ViewCondition
    {
        public DateTime Argument { get; set; }
        public DateOperator Operator { get; set; }
        public override Subject Subject => Subject.LastUpdate;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketLastUpdateViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketLastUpdateViewCondition()
        {
        }
    }
}
