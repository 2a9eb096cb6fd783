/*
 * Fetches the department list from the remote service: the query is mapped to a request, sent
 * through the connector, and the response is mapped to the returned DTO.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments.Queries.GetDepartments;

// ReSharper disable once UnusedType.Global - used in DI through reflection
public sealed class GetDepartmentsQueryHandler(
    IDepartmentConnector departmentConnector,
    IMapper mapper)
    : IQueryHandler<GetDepartmentsQuery, DepartmentListDto>
{
    private readonly IDepartmentConnector _departmentConnector = departmentConnector;
    private readonly IMapper _mapper = mapper;

    public async Task<DepartmentListDto> Handle(GetDepartmentsQuery query, CancellationToken cancellationToken)
    {
        // This mapping goes through the IMessage-to-RequestBase rule in DepartmentMappingConfig,
        // which sets the request's session token.
        var request = _mapper.Map<GetDepartmentsRequest>(query);

        var response = await _departmentConnector.GetDepartmentsBySessionSessionTokenAsync(request, cancellationToken);

        // DepartmentListResponse maps to DepartmentListDto by the plain member-name rule
        // registered in the config.
        return _mapper.Map<DepartmentListDto>(response);
    }
}
