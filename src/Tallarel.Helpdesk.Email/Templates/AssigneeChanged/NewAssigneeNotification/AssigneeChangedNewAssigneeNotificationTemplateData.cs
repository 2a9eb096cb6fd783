/*
 * Data for the new assignee's email, which also carries the name of the previous assignee.
 */
namespace Tallarel.Helpdesk.Email.Templates.AssigneeChanged.NewAssigneeNotification
{
    public class AssigneeChangedNewAssigneeNotificationTemplateData: AAssigneeChangedTemplateData
    {
        public AssigneeTemplateData OldAssignee { get; set; }
    }
}
