/*
 * Ticket properties a metric condition can test, numbered 0–6; requester and assignee each also
 * have a group variant.
 */
namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public enum MetricConditionType
    {
        TicketSource,
        TicketPriority,
        TicketCategory,
        TicketRequester,
        TicketAssignee,
        TicketRequesterGroup,
        TicketAssigneeGroup,
    }
}
