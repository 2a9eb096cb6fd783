/*
 * Supplies the old-assignee variant of the assignee-changed template. It differs from its two
 * sibling classes only in its data type argument and the template name it returns.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.EmailSenders;
using Tallarel.Helpdesk.Settings;

namespace Tallarel.Helpdesk.Email.Templates.AssigneeChanged.OldAssigneeNotification
{
    public class TicketAssigneeChangedOldAssigneeNotificationTemplate : ATicketAssigneeChangedNotificationTemplate<AssigneeChangedOldAssigneeNotificationTemplateData> {
        /// <summary>
        /// Returns the same constant string on every read, so the name is fixed for all instances.
        /// </summary>
        protected override string TemplateName => "AFTER_ASSIGNEE_CHANGED_OLD_ASSIGNEE_NOTIFICATION";
        public TicketAssigneeChangedOldAssigneeNotificationTemplate(
            IResourceAccessor resourceAccessor,
            ISettingsService settingsService
        ) : base(resourceAccessor, settingsService) { }
    }
}
