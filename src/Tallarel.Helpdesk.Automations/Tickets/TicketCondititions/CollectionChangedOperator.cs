/*
 * Operators for conditions on a collection: whether it changed, what was added or removed, and
 * what it contains.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum CollectionChangedOperator
    {
        Changed,
        NotChanged,
        AddedAll,
        AddedAny,
        RemovedAll,
        RemovedAny,
        ContainsAny,
        NotContainsAny,
        ContainsAll,
        NotContainsAll
    }
}
