/*
 * Error email template whose data holds the From string, Subject and Content of an incoming
 * message; Receiver resolves to Input.SuperAdmin, and EmailStamp wraps that receiver and MessageId
 * in a new ErrorEmailStamp.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.Email.Templates.Errors;

public class MessageFromUnknownEmailAddressTemplateData : ATemplateData
{
    public string Content { get; set; }
    public string From { get; set; }
    public string Subject { get; set; }
    public User SuperAdmin { get; set; }
}

public class MessageFromUnknownEmailAddressTemplate(MessageIdGenerator messageIdGenerator)
    : AEmailTemplateWithUserReceiver<MessageFromUnknownEmailAddressTemplateData>(messageIdGenerator)
{
    protected override EmailStamp EmailStamp => new ErrorEmailStamp(Receiver, MessageId);
    protected override User? Receiver => Input.SuperAdmin;
}
