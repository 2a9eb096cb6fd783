/*
 * Defines an error email's data and template; it goes to the input's SuperAdmin and is stamped
 * with an ErrorEmailStamp built from that receiver and the message id.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.Email.Templates.Automations;

public class AutomationActionFailedTemplateData : ATemplateData
{
    public string AutomationName { get; set; }
    public DomainModel.Users.User SuperAdmin { get; set; }
    public string TicketEventsFilteredUrl { get; set; }
}

public class AutomationActionFailedRootAdminTemplate(MessageIdGenerator messageIdGenerator) : AEmailTemplateWithUserReceiver<AutomationActionFailedTemplateData>(messageIdGenerator)
{
    protected override EmailStamp EmailStamp => new ErrorEmailStamp(Receiver, MessageId);
    /// <summary>
    /// A null SuperAdmin passes straight through Receiver into the ErrorEmailStamp above.
    /// </summary>
    protected override DomainModel.Users.User Receiver => Input.SuperAdmin;
}
