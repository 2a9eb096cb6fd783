/*
 * Returns one page of departments from the local repository, mapped to DotnetDepartmentDto and
 * wrapped with the total count and paging values.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Queries;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Specifications;
using MapsterMapper;
using MediatR;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Queries.GetDotnetDepartments;

// ReSharper disable once UnusedType.Global - used in DI through reflection
public sealed class GetDotnetDepartmentsQueryHandler(
    IDepartmentRepository departmentRepository,
    IMapper mapper) : IRequestHandler<GetDotnetDepartmentsQuery, PageResultV2<DotnetDepartmentDto>>
{
    public async Task<PageResultV2<DotnetDepartmentDto>> Handle(GetDotnetDepartmentsQuery request, CancellationToken cancellationToken)
    {
        // Offset and Limit become Skip and Take. The specification also drops deleted departments
        // and sorts by ascending id, so the same offset keeps pointing at the same rows between
        // calls while the data does not change.
        var departments = await departmentRepository.GetAsync(
            new DepartmentSpecification { Skip = request.Offset, Take = request.Limit }, cancellationToken);

        return new PageResultV2<DotnetDepartmentDto>(
            mapper.Map<IReadOnlyCollection<DotnetDepartmentDto>>(departments.Items),
            departments.Total,
            departments.Offset,
            departments.Limit);
    }
}
