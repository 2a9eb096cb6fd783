/*
 * Keeps comment-added events whose creating user's Id equals the id passed to the constructor.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    public class CreatorIdFilter : IFilter<TicketCommentAddedEvent>
    {
        private readonly int? _creatorId;

        public CreatorIdFilter(int? creatorId)
        {
            _creatorId = creatorId;
        }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter
        {
            // The comparison goes through the User navigation to that user's Id.
            get { return tca => tca.User.Id == _creatorId; }
        }
    }
}
