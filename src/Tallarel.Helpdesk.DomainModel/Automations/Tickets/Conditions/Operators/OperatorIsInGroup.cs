/*
 * IsInGroup = 0 and IsNotInGroup = 1, numbered by declaration order.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum OperatorIsInGroup
    {
        IsInGroup,
        IsNotInGroup
    }
}
