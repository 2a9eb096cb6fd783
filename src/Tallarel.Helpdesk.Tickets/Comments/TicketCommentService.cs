/*
 * Appends a comment event to a ticket, makes a commenting user a watcher and publishes events
 * about the change. AddComment checks the ticket, the comment's ticket, the comment's content and
 * the ticket status, then hands over to AddTicketComment. AddTicketComment changes the ticket in
 * memory and triggers TicketCommentAdded and then TicketUpdated on the event bus, with the origin
 * context deciding who the author is.
 */
namespace Tallarel.Helpdesk.Tickets.Comments
{
    using System.Collections.Generic;
    using System.Linq;
    using Tallarel.Core.Domain;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.Helpdesk.DomainModel.Users;
    using Tallarel.Helpdesk.Tickets.DomainEvents;
    using Tallarel.HelpDesk.Domain;
    using Tallarel.nVision.Web.Exceptions;

    public class TicketCommentService : ITicketCommentService
    {
        private readonly IEventBus _eventBus;
        private readonly IOriginContext _originContext;
        private readonly IWatcherService _watcherService;

        public TicketCommentService(IEventBus eventBus, IOriginContext originContext, IWatcherService watcherService)
        {
            _eventBus = eventBus;
            _originContext = originContext;
            _watcherService = watcherService;
        }

        public void AddComment(Ticket ticket, TicketCommentAddedEvent comment, IEnumerable<User> watchersAdded = null)
        {
            Require.NotEmpty(ticket, () => new ArgumentException<Ticket>("Ticket cannot be null"));
            Require.NotEmpty(comment.Ticket, () => new ArgumentException<TicketCommentAddedEvent>("Ticket associated with comment must exist"));
            // A comment passes if it has non-empty text, or at least one attachment, or at least
            // one article link; because && binds tighter than ||, each collection is null-checked
            // before Any runs.
            Require.IsTrue(
                !string.IsNullOrEmpty(comment.Content) || comment.Attachments != null && comment.Attachments.Any() || comment.Articles != null && comment.Articles.Any(),
                () => new ArgumentException<TicketCommentAddedEvent>("Comment contains no content, no attachments and no article links."));
            // This check runs last, so an empty comment on a closed ticket fails with the argument
            // error, not with TicketClosedException.
            Require.IsFalse(ticket.Status == TicketStatus.Closed, () => new TicketClosedException("cannot add comment to closed ticket"));

            AddTicketComment(ticket, comment, watchersAdded);
        }

        private void AddTicketComment(Ticket ticket, TicketCommentAddedEvent comment, IEnumerable<User> watchersAdded)
        {
            ticket.Events.Add(comment);
            ticket.UpdateLastUpdateDate();

            // Only comments made by a user make their author a watcher. Comments from other
            // origins leave the watchers unchanged.
            if (_originContext.Origin.Type == OriginType.User)
            {
                var origUser = this._originContext.Origin.User;
                _watcherService.Add(ticket, origUser, false);
                // Union drops duplicate users, so a null list becomes just the author, and a list
                // of A and B with author A stays A and B.
                watchersAdded = (watchersAdded ?? Enumerable.Empty<User>()).Union(new[] { origUser });
            }

            _eventBus.Trigger(new TicketCommentAdded(
                ticket.Id,
                comment.Id,
                _originContext.Origin,
                watchersAdded?.Select(u => new UserOrigin(u)).ToArray()));
            _eventBus.Trigger(new TicketUpdated(ticket, comment));
        }
    }
}
