/*
 * Two roles, Requester = 0 and Assignee = 1, by order.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum UserTicketRole
    {
        Requester,
        Assignee
    }
}
