/*
 * Data for the admin's assignee-change email, which adds the previous assignee's name.
 */
namespace Tallarel.Helpdesk.Email.Templates.AssigneeChanged.AdminNotification
{
    public class AssigneeChangedAdminNotificationTemplateData: AAssigneeChangedTemplateData
    {
        public AssigneeTemplateData OldAssignee { get; set; }
    }
}
