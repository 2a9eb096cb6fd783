/*
 * Input for Department.Create and Update; a default instance carries a null Name.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Updates
{
    public struct DepartmentUpdateModel
	{
        public string Name { get; init; }
    }
}
