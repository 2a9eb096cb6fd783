/*
 * Turns a stored file into an attachment search result whose subtype depends on what the file is
 * attached to. The checks run in a fixed order: comment event first, then ticket, then article
 * attachment. The first non-null link wins, and a file with none of them throws
 * NotImplementedException. Each result carries the id, sanitized name and size, plus the owning
 * ticket's or article's display id, subject or title, and status.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Attachments;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.FilePresenters
{
    public class FileSearchResultPresenter : IPresenter<File, AttachmentSearchResult>
    {
        public AttachmentSearchResult Present(File presentable)
        {
            // This is checked before Ticket, so a file linked to a comment event is reported as a
            // comment attachment even if its Ticket link is also set.
            if (presentable.TicketCommentAddedEvent != null)
            {
                // Creator stays an empty string when the comment event has no user. Otherwise it
                // is the user's FullName, falling back to UserName when FullName is null.
                var creator = "";
                if (presentable.TicketCommentAddedEvent.User != null)
                {
                    creator = presentable.TicketCommentAddedEvent.User.FullName ?? presentable.TicketCommentAddedEvent.User.UserName;
                }
                return new TicketCommentAttachmentSearchResult
                {
                    Id = presentable.Id,
                    AttachmentSearchType = AttachmentSearchType.TicketCommentAttachment,
                    Name = FileExtensions.SanitizeFileName(presentable.Name),
                    Size = presentable.ContentLength,
                    Creator = creator,
                    TicketDisplayId = presentable.TicketCommentAddedEvent.Ticket.DisplayId,
                    TicketSubject = presentable.TicketCommentAddedEvent.Ticket.Subject,
                    TicketStatus = presentable.TicketCommentAddedEvent.Ticket.Status,
                    TicketCommentId = presentable.TicketCommentAddedEvent.Id

                };
            }

            if (presentable.Ticket != null)
            {
                // Creator is the ticket's creator user, with the same FullName-then-UserName
                // fallback.
                return new TicketAttachmentSearchResult
                {
                    Id = presentable.Id,
                    AttachmentSearchType = AttachmentSearchType.TicketAttachment,
                    Name = FileExtensions.SanitizeFileName(presentable.Name),
                    Size = presentable.ContentLength,
                    Creator = presentable.Ticket.CreatorUser.FullName ?? presentable.Ticket.CreatorUser.UserName,
                    TicketDisplayId = presentable.Ticket.DisplayId,
                    TicketSubject = presentable.Ticket.Subject,
                    TicketStatus = presentable.Ticket.Status
                };
            }

            if (presentable.ArticleAttachment != null)
            {
                // Creator here is the article attachment's LastUpdateUser, again preferring
                // FullName over UserName.
                return new ArticleAttachmentSearchResult
                {
                    Id = presentable.Id,
                    AttachmentSearchType = AttachmentSearchType.ArticleAttachment,
                    Name = FileExtensions.SanitizeFileName(presentable.Name),
                    Size = presentable.ContentLength,
                    Creator = presentable.ArticleAttachment.LastUpdateUser.FullName ?? presentable.ArticleAttachment.LastUpdateUser.UserName,
                    ArticleDisplayId = presentable.ArticleAttachment.DisplayId,
                    ArticleTitle = presentable.ArticleAttachment.Title,
                    ArticleStatus = presentable.ArticleAttachment.Status
                };
            }

            throw new NotImplementedException("This type is not implemented");
        }
    }
}
