/*
 * Change and substring operators that SubjectChangedCondition.Filter maps to predicates on ticket
 * events.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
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
