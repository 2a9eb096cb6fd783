/*
 * Text-match operators that SubjectCondition.Filter turns into substring tests on the ticket
 * subject.
 */
namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public enum ContainsOperator
    {
        ContainsAny,
        NotContainsAny,
        ContainsAll
    }
}
