/*
 * Numbered 1–3 with no zero member, so a default value names none of them.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketAssignments
{
    public enum TicketAssignmentConditionType
    {
        Category = 1,
        Department = 2,
        RequesterUserGroup = 3,
    }
}
