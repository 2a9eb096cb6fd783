/*
 * Three operators, from ContainsAny = 0 to ContainsAll = 2.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum ContainsOperator
    {
        ContainsAny,
        NotContainsAny,
        ContainsAll
    }
}
