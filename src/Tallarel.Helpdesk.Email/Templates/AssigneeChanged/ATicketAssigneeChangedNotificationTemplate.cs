/*
 * Base for assignee-change templates, which send to the Addressee carried in the data rather than
 * working it out from the ticket. They are flagged auto-replied, and settings are read once at
 * construction.
 */
using System.Net.Mail;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.Settings;

namespace Tallarel.Helpdesk.Email.Templates.AssigneeChanged
{
    public abstract class ATicketAssigneeChangedNotificationTemplate<TTemplateData> : AEmailTemplate<TTemplateData>
        where TTemplateData : AAssigneeChangedTemplateData
    {
        protected override MailAddress GetAddressee ( TTemplateData data )
        {
            return data.Addressee;
        }

        protected ATicketAssigneeChangedNotificationTemplate ( IResourceAccessor resourceAccessor,
                                                               ISettingsService settingsService
            ) : base ( resourceAccessor, settingsService.Get(), AutoSubmitted.AutoReplied )
        {
        }
    }
}
