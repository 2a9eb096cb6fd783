/*
 * Status, User, Category and Department, numbered 0 to 3.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes
{
    public enum TicketAssignmentFilterType
    {
        Status,
        User,
        Category,
        Department
    }
}
