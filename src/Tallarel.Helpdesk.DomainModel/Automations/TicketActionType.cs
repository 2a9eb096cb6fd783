/*
 * Lists nine ticket actions, numbered 0 upward; each action class returns its own member from
 * Type.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations
{
    public enum TicketActionType
    {
        SetTicketStatus,
        SetTicketPriority,
        SetTicketCategory,
        SetTicketRelatedDevice,
        ExtendTicketSubject,
        AddTicketInternalComment,
        SendEmailNotification,
        AddTicketWatcher,
        AddTicketPublicComment
    }
}
