/*
 * Holds the data for an error email that names a Sender user along with the message's Subject and
 * Content, and routes it to the input's SuperAdmin, whose stamp is an ErrorEmailStamp built from
 * that receiver and the message id.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.Email.Templates.Errors;

public class MessageFromDisabledOrNotActivatedUserTemplateData : ATemplateData
{
    public string Content { get; set; }
    public User Sender { get; set; }
    public string Subject { get; set; }
    public User SuperAdmin { get; set; }
}

public class MessageFromDisabledOrNotActivatedUserTemplate(MessageIdGenerator messageIdGenerator)
    : AEmailTemplateWithUserReceiver<MessageFromDisabledOrNotActivatedUserTemplateData>(messageIdGenerator)
{
    protected override EmailStamp EmailStamp => new ErrorEmailStamp(Receiver, MessageId);
    protected override User? Receiver => Input.SuperAdmin;
}
