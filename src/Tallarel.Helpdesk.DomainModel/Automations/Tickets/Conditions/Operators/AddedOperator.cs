/*
 * Four operators, from Added to NotAdded, numbered 0 to 3.
 */
namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators
{
    public enum AddedOperator
    {
        Added,
        AddedBy,
        NotAddedBy,
        NotAdded
    }
}
