/*
 * Equality operators plus checks for whether a value is its default.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum DefaultOperatorIs
    {
        Is,
        IsNot,
        IsDefault,
        IsNotDefault,
    }
}
