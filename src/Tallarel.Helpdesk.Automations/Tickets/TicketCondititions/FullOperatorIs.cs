/*
 * Equality operators plus checks for whether a value is set.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum FullOperatorIs
    {
        Is,
        IsNot,
        IsSet,
        IsNotSet,
    }
}
