using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Queries;
/// <summary>
/// Gets all departments
/// </summary>
public record GetDepartmentsQuery : IQuery<DepartmentListDto>
{
}
