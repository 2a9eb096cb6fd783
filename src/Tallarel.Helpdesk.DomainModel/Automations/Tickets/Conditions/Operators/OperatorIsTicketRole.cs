/*
 * IsTicketRole = 0 and IsNotTicketRole = 1, numbered by declaration order.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum OperatorIsTicketRole
    {
        IsTicketRole,
        IsNotTicketRole
    }
}
