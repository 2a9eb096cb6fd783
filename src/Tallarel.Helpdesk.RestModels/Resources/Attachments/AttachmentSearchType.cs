/*
 * Names the three kinds of attachment an attachment search can target.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.Attachments
{
public enum AttachmentSearchType
{
    TicketAttachment,
    TicketCommentAttachment,
    ArticleAttachment
}
}
