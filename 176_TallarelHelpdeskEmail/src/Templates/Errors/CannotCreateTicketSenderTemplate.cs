using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.Email.Templates.Errors;

public class CannotCreateTicketSenderTemplateData : ATemplateData
{
    public string From { get; set; }
}

/// <summary>
/// Replies to the sender when no ticket could be created, so it has no user and no stamp.
/// </summary>
public class CannotCreateTicketSenderTemplate(MessageIdGenerator messageIdGenerator) : AEmailTemplate<CannotCreateTicketSenderTemplateData>
{
    private readonly MessageIdGenerator _messageIdGenerator = messageIdGenerator;

    public override OutgoingEmailMessageMetadata Process(CannotCreateTicketSenderTemplateData input)
    {
        return new OutgoingEmailMessageMetadata
        {
            MessageId = _messageIdGenerator.GenerateMessageId(),
            AutoSubmitted = AutoSubmitted.AUTO_GENERATED,
            Addressee = new System.Net.Mail.MailAddress(input.From),
            References = [],
            InReplyTo = [],
            Attachments = []
        };
    }
}
