/*
 * Lists and adds filters, and removes the filters tied to one user, assignee, priority, category
 * or department. Users, assignees and departments are keyed by int; priorities and categories are
 * keyed by Guid.
 */
namespace Tallarel.Helpdesk.CustomFiltering.Filters
{
    using System.Collections.Generic;

    using DomainModel.CustomFiltering;

    public interface IFilterService
    {
        IEnumerable<Filter> GetAll();

        void AddFilter(Filter filter);

        void RemoveUserFilter(int userId);
        void RemoveAssigneeFilter(int userId);
        void RemovePriorityFilter(System.Guid priorityId);
        void RemoveCategoryFilter(System.Guid categoryId);
        void RemoveDepartmentFilter(int departmentId);
    }
}
