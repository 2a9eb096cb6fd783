/*
 * Eighteen condition kinds numbered 0 to 17 in declaration order, so ApprovalPath is 17. No value
 * is explicit, so inserting a member anywhere but the end renumbers every member after it.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public enum TicketConditionType
    {
        TicketSubject,
        TicketStatus,
        TicketDescription,
        TicketPriority,
        TicketCategory,
        TicketRequester,
        TicketRelatedDevice,
        TicketPublicComment,
        LastTicketUpdated,
        TicketRelatedDeviceDepartment,
        Updater,
        TicketInternalComment,
        TicketSource,
        TicketAssignee,
        UpdaterTicketRole,
        TicketRequesterGroup,
        TicketAssigneeGroup,
        ApprovalPath
    }
}
