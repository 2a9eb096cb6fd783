using System;
using System.Linq.Expressions;

using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Ordering.TicketMetricEventOrdering
{
    /// <summary>
    /// Represents a class which dictates a SortByOperation by the non nullable DateTime element
    /// </summary>
    public class CreationDateOrder : AOrder<TicketMetricEvent, DateTime>
    {
        public CreationDateOrder(bool asc = true) : base(asc)
        {
        }

        /// <summary>
        /// Orders events by their non-nullable creation date; direction comes from the constructor
        /// flag, ascending by default.
        /// </summary>
        public override Expression<Func<TicketMetricEvent, DateTime>> OrderFunc => ticketMetricEvent => ticketMetricEvent.CreationDate;
    }
}
