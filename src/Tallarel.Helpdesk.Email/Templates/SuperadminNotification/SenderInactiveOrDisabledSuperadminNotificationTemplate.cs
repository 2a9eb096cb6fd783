/*
 * Superadmin notice that selects the template for a sender who is inactive or disabled. It takes
 * WithMailSenderSuperadminNotificationTemplateData, unlike its siblings, so the data can describe
 * the sender. The recipient comes from the base.
 */
using System.Net.Mail;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.Email.Templates.SuperadminNotification;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Email.Templates.SuperadminNotification
{
    public class SenderInactiveOrDisabledSuperadminNotificationTemplate : ASuperadminNotificationTemplate<WithMailSenderSuperadminNotificationTemplateData>,
        ISenderInactiveOrDisabledSuperadminNotificationTemplate
    {
        protected override string TemplateName
        {
            get { return "CANNOT_CREATE_TICKET_ADMIN_NOTIFICATION_USER_INACTIVE_DISABLED"; }
        }

        /// <summary>
        /// settingsModule is the same ISettingsService as in the sibling templates, and it is read
        /// once here.
        /// </summary>
        public SenderInactiveOrDisabledSuperadminNotificationTemplate(IUserService userService, IResourceAccessor resourceAccessor, ISettingsService settingsModule)
            : base (userService, resourceAccessor, settingsModule.Get())
        {
        }
    }
}
