/*
 * Limits attachment search to files that the current user's help-desk role may see, choosing the
 * predicate by role each time Filter is read.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Articles;

namespace Tallarel.Helpdesk.Search.Filters.Attachments
{
    /// <summary>
    /// Filter attachments which the current user may find by search.
    /// </summary>
    public class SearchableAttachmentsFilter : IFilter<File>
    {
        private readonly User _user;

        public SearchableAttachmentsFilter(User currentUser)
        {
            _user = currentUser;
        }

        public Expression<Func<File, bool>> Filter
        {
            get
            {
                switch (_user.UserRoleHd)
                {
                    case UserRoleHd.EndUser:
                        // End users see files on tickets not flagged deleted, on comment events
                        // explicitly marked non-internal (a null IsInternal is excluded), and on
                        // published, non-deleted articles.
                        return f =>
                            (f.Ticket != null && !f.Ticket.Deleted) ||
                            (f.TicketCommentAddedEvent != null && f.TicketCommentAddedEvent.IsInternal.HasValue && !f.TicketCommentAddedEvent.IsInternal.Value) ||
                            (f.ArticleAttachment != null && !f.ArticleAttachment.Deleted && f.ArticleAttachment.Status == ArticleStatus.Published);
                    case UserRoleHd.Admin:
                    case UserRoleHd.Agent:
                        // Agents and admins see any file attached to a ticket, comment event or
                        // article, deleted or not; files attached to none stay hidden.
                        return f =>
                            f.Ticket != null ||
                            f.TicketCommentAddedEvent != null ||
                            f.ArticleAttachment != null;
                    default:
                        // Any other role throws when Filter is read, not at construction.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
