/*
 * Operators for conditions on whether an item was added, optionally by someone.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum AddedOperator
    {
        Added,
        AddedBy,
        NotAddedBy,
        NotAdded
    }
}
