/*
 * Copies its values from TicketAssignmentConditionType (Category 1, RequesterUserGroup 3), so a
 * cast between the two keeps its meaning; Department (2) has no counterpart.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketAssignments
{
    public enum TicketAssignmentConditionSimpleType
    {
        Category = TicketAssignmentConditionType.Category,
        RequesterUserGroup = TicketAssignmentConditionType.RequesterUserGroup,
    }
}
