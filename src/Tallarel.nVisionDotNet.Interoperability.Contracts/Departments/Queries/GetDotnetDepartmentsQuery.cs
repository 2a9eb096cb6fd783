using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Queries;

/// <summary>
/// Gets dotnet departments with pagination
/// </summary>
public record GetDotnetDepartmentsQuery : PageQueryV2<DotnetDepartmentDto>;
