using System;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.LastUpdated
{
    internal class FromLastUpdatedConditionFilterBuilder : AFilterBuilder<LastUpdatedCondition>
    {
        /// <summary>
        /// Matches tickets last updated longer ago than the condition's hours or days; the cutoff
        /// is fixed when the filter is built. Targets that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(LastUpdatedCondition condition)
        {
            switch (condition.Operator)
            {
                case ScheduleTimeOperator.Hours:
                    var hourDateTime = SystemTime.UtcNow.AddHours(-condition.Argument);
                    return t => t is Ticket && (t as Ticket).LastUpdateDate < hourDateTime;
                case ScheduleTimeOperator.Days:
                    var dayDateTime = SystemTime.UtcNow.AddDays(-condition.Argument);
                    return t => t is Ticket && (t as Ticket).LastUpdateDate < dayDateTime;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
