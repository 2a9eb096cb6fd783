/*
 * Equality operators, parsed by name and ignoring case in UserRoleConditionFactory.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum OperatorIs
    {
        Is,
        IsNot
    }
}
