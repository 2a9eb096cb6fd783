/*
 * Data for the previous assignee's email, which carries the name of the assignee who replaced
 * them.
 */
namespace Tallarel.Helpdesk.Email.Templates.AssigneeChanged.OldAssigneeNotification
{
    public class AssigneeChangedOldAssigneeNotificationTemplateData: AAssigneeChangedTemplateData
    {
        public AssigneeTemplateData NewAssignee { get; set; }
    }
}
