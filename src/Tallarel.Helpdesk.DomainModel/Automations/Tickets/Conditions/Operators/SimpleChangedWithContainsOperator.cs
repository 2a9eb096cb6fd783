/*
 * Changed and NotChanged, then three contains forms, numbered 0 to 4.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum SimpleChangedWithContainsOperator
    {
        Changed,
        NotChanged,
        ContainsAny,
        NotContainsAny,
        ContainsAll
    }
}
