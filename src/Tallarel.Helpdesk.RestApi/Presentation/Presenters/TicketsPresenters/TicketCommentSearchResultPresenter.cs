/*
 * Flattens a comment-added ticket event and its parent ticket into the search-result model
 * returned for comment searches, with fallbacks for missing values.
 */
using System.Diagnostics.CodeAnalysis;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
    [ExcludeFromCodeCoverage]
    public class TicketCommentSearchResultPresenter : IPresenter<TicketCommentAddedEvent, TicketCommentSearchResult>
    {
        public TicketCommentSearchResult Present(TicketCommentAddedEvent presentable)
        {
            // Comment falls back to ContentSearchPhrases when Content is null. A missing user
            // gives an empty creator; otherwise FullName is used, or UserName when FullName is
            // null. A null IsInternal counts as internal, so only an explicit false yields Public.
            return new TicketCommentSearchResult
            {
                Id = presentable.Id,
                Comment = presentable.Content ?? presentable.ContentSearchPhrases,
                CommentCreator = presentable.User == null
                    ? string.Empty
                    : presentable.User.FullName ?? presentable.User.UserName,
                CommentStatus = presentable.IsInternal ?? true
                    ? DomainModel.Tickets.CommentStatus.Internal
                    : DomainModel.Tickets.CommentStatus.Public,
                CommentAdded = presentable.CreationDate,
                TicketDisplayId = presentable.Ticket.DisplayId,
                TicketSubject = presentable.Ticket.Subject,
                TicketStatus = presentable.Ticket.Status,
            };
        }
    }
}
