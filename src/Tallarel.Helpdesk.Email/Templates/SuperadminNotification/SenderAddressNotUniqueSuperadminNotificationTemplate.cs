/*
 * Superadmin notice that selects the template for a sender whose address is not unique. It uses
 * the plain notification data, and the recipient and auto-reply flag come from the base.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Email.Templates.SuperadminNotification
{
    internal class SenderAddressNotUniqueSuperadminNotificationTemplate : ASuperadminNotificationTemplate<SuperadminNotificationTemplateData>, ISenderAddressNotUniqueSuperadminNotificationTemplate
    {
        /// <summary>
        /// Settings are read once when the template is constructed.
        /// </summary>
        public SenderAddressNotUniqueSuperadminNotificationTemplate(IUserService userService, IResourceAccessor resourceAccessor, ISettingsService settingsService )
            : base(userService, resourceAccessor, settingsService.Get())
        {
        }

        protected override string TemplateName
        {
            get { return "CANNOT_CREATE_TICKET_ADMIN_NOTIFICATION_EMAIL_NOT_UNIQUE"; }
        }
    }
}
