/*
 * Changed = 0 and NotChanged = 1, numbered by declaration order.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum SimpleChangedOperator
    {
        Changed,
        NotChanged
    }
}
