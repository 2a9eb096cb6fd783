/*
 * Nine origin kinds numbered 0 to 8; User = 0 is the default value.
 */
namespace Tallarel.Helpdesk.DomainModel
{
    public enum OriginType
    {
        User,
        Automation,
        TicketAssignment,
        NVision,
        Job,
        Notification,
        UserMerging,
        Anonymous,
        ApprovalFlow
    }
}
