/*
 * Four plain, non-flag department conditions numbered 0–3; IsSet is the default.
 */
namespace Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition
{
    public enum TicketAssignmentDepartmentCondition
    {
        IsSet, IsNotSet, IsSetAndEqual, IsNotSetOrSetAndEqual
    }
}
