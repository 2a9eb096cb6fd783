/*
 * Filter entry with two separate flags, WithDepartment and WithoutDepartment.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class DepartmentFilter: Filter
    {
        public bool WithDepartment { get; set; }

        public bool WithoutDepartment { get; set; }
    }   
}
