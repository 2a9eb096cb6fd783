/*
 * Keeps comment-added events whose CreationDate is at or before a bound that is stored in UTC.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using System.Linq.Expressions;
using System;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    public class CreatedToFilter : IFilter<TicketCommentAddedEvent>
    {
        private readonly DateTime? _createdTo;

        public CreatedToFilter(DateTime? createdTo)
        {
            // The bound is inclusive: a local or unspecified 18:00 at UTC+2 becomes 16:00 UTC, and
            // null stays null.
            _createdTo = createdTo?.ToUniversalTime();
        }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter
        {
            // The predicate reads Value, so a date must have been supplied before it is evaluated.
            get { return tca => tca.CreationDate <= _createdTo.Value; }
        }
    }
}
