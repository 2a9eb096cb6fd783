/*
 * Carries a message's From address string, Subject and Content into an error email for the input's
 * SuperAdmin; the stamp is an ErrorEmailStamp made from that receiver and the message id, created
 * anew each time the property is read.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.Email.Templates.Errors;

public class MessageFromEmailAddressMatchingMultipleUsersTemplateData : ATemplateData
{
    public string Content { get; set; }
    public string From { get; set; }
    public string Subject { get; set; }
    public User SuperAdmin { get; set; }
}

public class MessageFromEmailAddressMatchingMultipleUsersTemplate(MessageIdGenerator messageIdGenerator)
    : AEmailTemplateWithUserReceiver<MessageFromEmailAddressMatchingMultipleUsersTemplateData>(messageIdGenerator)
{
    protected override EmailStamp EmailStamp => new ErrorEmailStamp(Receiver, MessageId);
    protected override User? Receiver => Input.SuperAdmin;
}
