/*
 * Converts a comment-added ticket event into email display data. The content is sanitized with its
 * formatting kept, and the timestamp is shifted to local time.
 */
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.Email.Templates.Tickets;

public class TicketCommentPresenter(IWithFormattingSanitizer withFormattingSanitizer)
{
    private readonly IWithFormattingSanitizer _withFormattingSanitizer = withFormattingSanitizer;

    public TicketCommentTemplateData PresentComment(TicketCommentAddedEvent comment)
    {
        return new TicketCommentTemplateData
        {
            User = comment.User,
            Content = _withFormattingSanitizer.Sanitize(comment.Content ?? comment.ContentSearchPhrases),
            CreationDate = comment.CreationDate.ToLocalTime(),
            IsInternal = comment.IsInternal.GetValueOrDefault()
        };
    }
}

public class TicketCommentTemplateData
{
    public string Content { get; set; }
    public DateTime CreationDate { get; set; }
    public bool IsInternal { get; set; }
    public User User { get; set; }
}
