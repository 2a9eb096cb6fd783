/*
 * Ten collection operators numbered 0 to 9 in order, from Changed through the contains and
 * not-contains pairs.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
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
