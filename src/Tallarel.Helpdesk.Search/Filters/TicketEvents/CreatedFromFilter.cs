/*
 * Keeps comment-added events whose CreationDate is at or after a bound that is stored in UTC.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    public class CreatedFromFilter : IFilter<TicketCommentAddedEvent>
    {
        private readonly DateTime? _createdFrom;

        public CreatedFromFilter(DateTime? createdFrom)
        {
            // A local or unspecified 10:00 at UTC+2 becomes 08:00 UTC, and null stays null.
            _createdFrom = createdFrom?.ToUniversalTime();
        }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter
        {
            // The predicate reads Value, so a date must have been supplied before it is evaluated.
            get { return tca => tca.CreationDate >= _createdFrom.Value; }
        }
    }
}
