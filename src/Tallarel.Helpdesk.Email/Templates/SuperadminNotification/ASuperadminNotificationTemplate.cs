/*
 * Base for notifications sent to the superadmin, flagged auto-replied. Subclasses only name their
 * template, and this base finds the recipient through the user service.
 */
using System.Net.Mail;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.Settings;
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Email.Templates.SuperadminNotification
{
    public abstract class ASuperadminNotificationTemplate<TTemplateData> : AEmailTemplate<TTemplateData>, ISuperadminNotificationTemplate<TTemplateData>
        where TTemplateData : SuperadminNotificationTemplateData
    {
        private readonly IUserService _userService;

        protected ASuperadminNotificationTemplate ( IUserService userService, IResourceAccessor resourceAccessor, NVisionSettings nvisionSettings )
            : base ( resourceAccessor, nvisionSettings, AutoSubmitted.AutoReplied )
        {
            _userService = userService;
        }

        protected override MailAddress GetAddressee(TTemplateData data)
        {
            // The recipient is looked up again on every call, first the superadmin id and then
            // that user. The address has no display name, and an invalid email throws
            // FormatException.
            return new MailAddress( _userService.Get(_userService.GetSuperadminId()).Email );
        }
    }
}
