/*
 * Defines the admin variant of the assignee-changed notification template by fixing its data type
 * and template name; every other behaviour comes from the generic base class.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.Email.EmailSenders;
using Tallarel.Helpdesk.Settings;

namespace Tallarel.Helpdesk.Email.Templates.AssigneeChanged.AdminNotification
{
    public class TicketAssigneeChangedAdminNotificationTemplate : ATicketAssigneeChangedNotificationTemplate<AssigneeChangedAdminNotificationTemplateData> {
        protected override string TemplateName => "AFTER_ASSIGNEE_CHANGED_ADMIN_NOTIFICATION";
        public TicketAssigneeChangedAdminNotificationTemplate(
            IResourceAccessor resourceAccessor,
            ISettingsService settingsService
        ) : base(resourceAccessor, settingsService) { }
    }
}
