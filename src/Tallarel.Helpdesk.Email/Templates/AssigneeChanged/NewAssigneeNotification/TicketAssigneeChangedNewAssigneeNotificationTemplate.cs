/*
 * Supplies the new-assignee variant of the assignee-changed template. The generic argument picks
 * its data type, and the overridden name is the only value this class adds to the shared base.
 */
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.EmailSenders;
using Tallarel.Helpdesk.Settings;

namespace Tallarel.Helpdesk.Email.Templates.AssigneeChanged.NewAssigneeNotification
{
    public class TicketAssigneeChangedNewAssigneeNotificationTemplate : ATicketAssigneeChangedNotificationTemplate<AssigneeChangedNewAssigneeNotificationTemplateData> {
        protected override string TemplateName => "AFTER_ASSIGNEE_CHANGED_NEW_ASSIGNEE_NOTIFICATION";
        /// <summary>
        /// Passes both dependencies straight to the base constructor; this class stores nothing of
        /// its own.
        /// </summary>
        public TicketAssigneeChangedNewAssigneeNotificationTemplate(
            IResourceAccessor resourceAccessor,
            ISettingsService settingsService
        ) : base(resourceAccessor, settingsService) { }
    }
}
