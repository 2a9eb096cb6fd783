/*
 * Records a comment on a ticket with its content, search phrases, articles and files, where files
 * share one collection split by Order: attachments take 0 and upwards, images take -1 and
 * downwards. The constructor numbers given attachments from 0, and AddAttachments and AddImages
 * extend each range from its current end.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketCommentAddedEvent : TicketEvent
    {
        public TicketCommentAddedEvent(Origin origin,
                                Ticket ticket,
                                string content = null,
                                string contentSearchPhrases = null,
                                List<Files.File> attachments = null,
                                List<Article> articles = null,
                                bool isInternal = false
                                )
            : base(origin, ticket, TicketEventType.CommentAdded, !isInternal)
        {
            if (attachments != null)
            {
                var i = (short)0;
                foreach (var file in attachments)
                {
                    file.Order = i++;
                }
            }
            Content = content;
            // Search phrases default to the content itself when none are given.
            ContentSearchPhrases = contentSearchPhrases ?? content;
            Attachments = attachments;
            Articles = articles;
            IsInternal = isInternal;
            // True only when the origin has a user whose help desk role isn't EndUser; a null user
            // gives false.
            ByAdminOrAgent = origin.User != null && origin.User.UserRoleHd != UserRoleHd.EndUser;
        }
        protected TicketCommentAddedEvent() { }

        public virtual ICollection<Article> Articles
        {
            get;
            internal set;
        }

        public virtual ICollection<File> Attachments
        {
            get;
            internal set;
        }

        public void AddAttachments(IEnumerable<File> attachments)
        {
            if (Attachments == null)
            {
                Attachments = new List<File>();
            }
            short order = 0;
            // Continue after the highest non-negative order; e.g. existing orders 0, 1 and -1 make
            // two new attachments get 2 and 3.
            if (Attachments.Any(x => x.Order >= 0))
            {
                order = Attachments.Where(x => x.Order >= 0).Max(x => x.Order);
                order++;
            }
            foreach (var file in attachments)
            {
                // A file already owned by a comment event is cloned, so the original stays with
                // its event and the clone joins this one.
                if (file.TicketCommentAddedEvent != null)
                {
                    var newFile = file.Clone();
                    newFile.Order = order++;
                    newFile.TicketCommentAddedEvent = this;
                    Attachments.Add(newFile);
                    continue;
                }
                file.TicketCommentAddedEvent = this;
                file.Order = order++;
                Attachments.Add(file);
            }
        }
        public void AddImages(IEnumerable<File> images)
        {
            if (Attachments == null)
            {
                Attachments = new List<File>();
            }
            short order = -1;
            // Continue below the lowest negative order; e.g. existing orders 0 and -1 make two new
            // images get -2 and -3. Unlike attachments, images are not cloned here.
            if (Attachments.Any(x => x.Order < 0))
            {
                order = Attachments.Where(x => x.Order < 0).Min(x => x.Order);
                order--;
            }
            foreach (var image in images)
            {
                image.TicketCommentAddedEvent = this;
                image.Order = order--;
                Attachments.Add(image);
            }
        }
    }
}
