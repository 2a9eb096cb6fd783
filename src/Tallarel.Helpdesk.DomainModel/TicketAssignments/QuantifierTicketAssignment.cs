/*
 * Quantifier with two values: All is 0 and the default, Selected is 1.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketAssignments
{
    public enum QuantifierTicketAssignment
    {
        All,
        Selected,
    }
}
