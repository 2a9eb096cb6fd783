using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.SecurityDashboard.Shared.Helpdesk;
using System;
using System.Linq.Expressions;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    public static class EnumExtensions
    {
        /// <summary>
        /// All means no filter and maps to null; any value not listed throws instead of being
        /// guessed.
        /// </summary>
        public static TimeResolveType? ToDomainEnum(this TimeResolveTypeRequestParam e)
        {
            switch (e)
            {
                case TimeResolveTypeRequestParam.All: return null;
                case TimeResolveTypeRequestParam.FirstRespond: return TimeResolveType.FirstRespond;
                case TimeResolveTypeRequestParam.SummaryOpenTime: return TimeResolveType.SummaryOpenTime;
                default: throw new NotSupportedException(e.ToString());
            }
        }

        /// <summary>
        /// A null domain value (All) yields an always-true predicate, so every event matches
        /// and no service-hours filter is applied.
        /// </summary>
        internal static Expression<Func<TicketMetricEvent, bool>> WhereExpression(this TimeResolveTypeRequestParam timeResolveTypeRest)
        {
            // Converting first means an unsupported value throws when the predicate is built,
            // rather than later where the expression is used.
            var timeResolveType = timeResolveTypeRest.ToDomainEnum();
            if (timeResolveType.HasValue)
            {
                // Both sides are compared as ints, so the predicate matches on the underlying
                // numeric value of the metric's type. The lambda captures the nullable local,
                // which is known to hold a value on this branch.
                return (e) => (int)e.Metric.TimeResolveType == (int)timeResolveType.Value;
            }
            else
            {
                return (e) => true;
            }
        }

        /// <summary>
        /// Only the six statuses listed have an unclosed counterpart, and Solved is one of them.
        /// Any other domain status throws NotSupportedException carrying the value's name.
        /// </summary>
        public static UnclosedTicketStatus ToUnclosedTicketStatus(this Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus e)
        {
            switch (e)
            {
                case Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus.New: return UnclosedTicketStatus.New;
                case Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus.Open: return UnclosedTicketStatus.Open;
                case Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus.WaitingForResponse: return UnclosedTicketStatus.WaitingForResponse;
                case Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus.InApproval: return UnclosedTicketStatus.InApproval;
                case Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus.Suspended: return UnclosedTicketStatus.Suspended;
                case Tallarel.Helpdesk.DomainModel.Tickets.TicketStatus.Solved: return UnclosedTicketStatus.Solved;
                default: throw new NotSupportedException(e.ToString());
            }
        }
    }
}
