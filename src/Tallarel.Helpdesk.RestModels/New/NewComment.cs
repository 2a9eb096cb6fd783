/*
 * Fans one comment out to many tickets. A NewTicketsComment subclass holds the ticket ids once,
 * and AsSingleComments turns it into one NewTicketComment from NewTicketComment.cs per id.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.New
{
    public abstract class NewTicketsComment
    {
        public IEnumerable<string> Ids { get; set; }
        public abstract IEnumerable<NewTicketComment> AsSingleComments();
    }

    public class NewTicketsCommentByAgent : NewTicketsCommentByEndUser
    {
        public List<string> Articles { get; set; }
        public bool IsInternal { get; set; }

        /// <summary>
        /// Yields lazily, so nothing runs until the result is enumerated, and enumerating throws
        /// NullReferenceException if Ids is null. Every yielded comment refers to the same
        /// Attachments and Articles list instances.
        /// </summary>
        public override IEnumerable<NewTicketComment> AsSingleComments()
        {
            foreach (var c in Ids)
            {
                yield return new NewTicketCommentByAgent
                {
                    Id = c,
                    Attachments = Attachments,
                    Content = Content,
                    IsInternal = IsInternal,
                    Articles = Articles
                };
            }
        }
    }

    public class NewTicketsCommentByEndUser : NewTicketsComment
    {
        public List<string> Attachments { get; set; }
        public string Content { get; set; }

        /// <summary>
        /// Same fan-out for end users: ids ["a", "b"] yield two comments with Id "a" and "b" and
        /// identical Content and Attachments.
        /// </summary>
        public override IEnumerable<NewTicketComment> AsSingleComments()
        {
            foreach (var c in Ids)
            {
                yield return new NewTicketCommentByEndUser
                {
                    Id = c,
                    Attachments = Attachments,
                    Content = Content
                };
            }
        }
    }

}
