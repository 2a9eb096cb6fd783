/*
 * Containment test: Contains is 0 and the default, NotContains is 1.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public enum Operator
    {
        Contains,
        NotContains,
    }
}
