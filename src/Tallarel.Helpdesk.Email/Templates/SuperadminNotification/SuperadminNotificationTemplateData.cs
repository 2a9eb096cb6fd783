/*
 * Template data for superadmin notifications carries a sender address, subject and content on top
 * of the common template data. A subclass also carries the sending user.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Email.Templates.SuperadminNotification
{
    public class SuperadminNotificationTemplateData : ATemplateData
    {
        public string From { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
    }

    public class WithMailSenderSuperadminNotificationTemplateData : SuperadminNotificationTemplateData
    {
        public User Sender { get; set; }
    }
}
