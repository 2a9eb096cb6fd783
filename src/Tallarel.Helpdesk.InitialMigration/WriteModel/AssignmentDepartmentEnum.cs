/*
 * Department scope flags; the combined members are bitwise ORs, for example 1|4 = 5 and 2|4 = 6.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
    using System;

    [Flags]
    public enum AssignmentDepartmentEnum
    {
        AllDepartments = 1,
        SelectedDepartments = 2,
        WithoutDepartment = 4,
        AllDepartmentsAndWithoutDepartment = 5,
        SelectedDepartmentsAndWithoutDepartment = 6
    }
}
