/*
 * Keeps comment-added events whose IsInternal flag equals the bool passed to the constructor.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    public class StatusFilter : IFilter<TicketCommentAddedEvent>
    {
        private readonly bool _isInternal;

        public StatusFilter(bool isInternal)
        {
            _isInternal = isInternal;
        }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter
        {
            // IsInternal is nullable, so an event with an unset flag equals neither true nor
            // false.
            get { return tca => tca.IsInternal == _isInternal; }
        }
    }
}
