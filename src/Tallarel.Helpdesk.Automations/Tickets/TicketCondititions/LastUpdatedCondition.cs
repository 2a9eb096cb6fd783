/*
 * Matches tickets whose last update lies more than Argument hours or days before the moment the
 * predicate is built.
 */
using System;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class LastUpdatedCondition : Condition, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.LastTicketUpdated; }
        }

        public ScheduleTimeOperator Operator { get; set; }
        public int Argument { get; set; }

        public LastUpdatedCondition(ScheduleTimeOperator @operator, int value)
        {
            Operator = @operator;
            Argument = value;
        }

        protected LastUpdatedCondition()
        {

        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            switch (Operator)
            {
                case ScheduleTimeOperator.Hours:
                    // The cutoff is computed once, when Filter is called, and captured, so reusing
                    // the predicate later keeps the old cutoff. Example: 3 hours asked at 12:00
                    // UTC gives 09:00, so a ticket updated at 08:30 passes and one updated exactly
                    // at 09:00 does not, as the test is strictly earlier.
                    var hourDateTime = DateTime.UtcNow.AddHours(-Argument);
                    return (TTarget t) => t is Ticket && ((t as Ticket).LastUpdateDate < hourDateTime);
                case ScheduleTimeOperator.Days:
                    var dayDateTime = DateTime.UtcNow.AddDays(-Argument);
                    return (TTarget t) => t is Ticket && ((t as Ticket).LastUpdateDate < dayDateTime);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
