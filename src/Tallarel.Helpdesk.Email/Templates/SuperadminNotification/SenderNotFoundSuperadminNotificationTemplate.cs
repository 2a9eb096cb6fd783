/*
 * Superadmin notice that selects the template for a sender not found among users. It uses the
 * plain notification data, and the superadmin lookup and auto-reply flag come from the base.
 */
using System.Net.Mail;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.DomainModel.Categories;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.Email.Templates.SuperadminNotification;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Email.Templates.SuperadminNotification
{
    public class SenderNotFoundSuperadminNotificationTemplate : ASuperadminNotificationTemplate<SuperadminNotificationTemplateData>, ISenderNotFoundSuperadminNotificationTemplate
    {
        protected override string TemplateName
        {
            get { return "CANNOT_CREATE_TICKET_ADMIN_NOTIFICATION_USER_NOT_FOUND"; }
        }

        /// <summary>
        /// Settings are read once here and passed to the base.
        /// </summary>
        public SenderNotFoundSuperadminNotificationTemplate(IUserService userService, IResourceAccessor resourceAccessor, ISettingsService settingsService)
            : base ( userService, resourceAccessor, settingsService.Get())
        {
        }
    }
}
