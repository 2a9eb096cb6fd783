/*
 * Logical join for visibility conditions: And is 0 and Or is 1.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public enum ConditionOperator
    {
        And,
        Or,
    }
}
