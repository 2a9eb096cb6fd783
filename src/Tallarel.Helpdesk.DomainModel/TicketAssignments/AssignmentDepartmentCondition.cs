/*
 * Bit flags for department scope. The two combined members add WithoutDepartment (4) to 1 or 2,
 * giving 5 and 6, so HasFlag(WithoutDepartment) is true for 4, 5 and 6.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketAssignments
{
    [Flags]
    public enum AssignmentDepartmentCondition
    {
        AllDepartments = 1,
        SelectedDepartments = 2,
        WithoutDepartment = 4,
        AllDepartmentsAndWithoutDepartment =
            AllDepartments | WithoutDepartment,
        SelectedDepartmentsAndWithoutDepartment =
            SelectedDepartments | WithoutDepartment
    }
}
