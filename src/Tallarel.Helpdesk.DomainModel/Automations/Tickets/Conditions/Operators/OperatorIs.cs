/*
 * Two operators, Is = 0 and IsNot = 1, numbered by declaration order.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum OperatorIs
    {
        Is,
        IsNot
    }
}
