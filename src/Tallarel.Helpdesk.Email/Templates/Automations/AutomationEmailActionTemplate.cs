/*
 * Builds outgoing-message metadata for an email sent by an automation action, addressed to
 * input.To and stamped as an outgoing ticket email tied to input.Ticket. Process generates one
 * message id and uses it both as the message's id and inside the stamp, so the two always match.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.Email.Templates.Automations;

public class AutomationEmailActionTemplateData : ATemplateData
{
    public string Content { get; set; }
    public string Subject { get; set; }
    public System.Net.Mail.MailAddress To { get; set; }
}

public class AutomationEmailActionTemplate(MessageIdGenerator messageIdGenerator) : AEmailTemplate<AutomationEmailActionTemplateFooterData>
{
    private readonly MessageIdGenerator _messageIdGenerator = messageIdGenerator;

    public override OutgoingEmailMessageMetadata Process(AutomationEmailActionTemplateFooterData input)
    {
        // With no generator injected, the null-conditional leaves the id null, and that null goes
        // into both places.
        string messageId = _messageIdGenerator?.GenerateMessageId();
        return new OutgoingEmailMessageMetadata<EmailStamp, DomainModel.Users.User>
        {
            MessageId = messageId,
            AutoSubmitted = AutoSubmitted.No,
            Addressee = input.To,
            References = new string[0],
            InReplyTo = new string[0],
            Attachments = new MailAttachment[0],
            EmailStamp = new TicketEmailStamp(
                direction: EmailStampDirection.Outgoing,
                from: null,
                to: null,
                messageId: messageId,
                ticket: input.Ticket
            )
        };
    }
}
