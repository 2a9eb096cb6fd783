/*
 * Registers the Mapster mappings that the department features use: commands and queries to proxy
 * requests, proxy responses to contract DTOs, domain departments to DTOs, and remote departments
 * to domain update models.
 */
using Tallarel.nVisionDotNet.Common.App.Mapster;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Queries;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses;
using Mapster;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments;

// ReSharper disable once ClassNeverInstantiated.Global - used in DI through reflection
internal sealed class DepartmentMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        // Base rule for any message mapped to a request: SessionToken is filled from
        // SessionTokenValueProvider.Resolve. The Include calls make the four listed command and
        // query pairs inherit this rule, so those requests carry the token without a rule of their
        // own.
        config.ForType<IMessage, RequestBase>()
            .Map(dst => dst.SessionToken, SessionTokenValueProvider.Resolve)
            .Include<AddDepartmentCommand, AddDepartmentRequest>()
            .Include<EditDepartmentCommand, EditDepartmentRequest>()
            .Include<DeleteDepartmentCommand, DeleteDepartmentRequest>()
            .Include<GetDepartmentsQuery, GetDepartmentsRequest>();

        config.ForType<AddDepartmentCommand, AddDepartmentRequest>();
        config.ForType<EditDepartmentCommand, EditDepartmentRequest>();
        config.ForType<DeleteDepartmentCommand, DeleteDepartmentRequest>();

        config.ForType<GetDepartmentsQuery, GetDepartmentsRequest>();
        config.ForType<DepartmentListResponse, DepartmentListDto>();
        config.ForType<Department, DepartmentDto>();

        // Qualified to tell the domain entity apart from the other Department mapped above; a null
        // Name becomes an empty string in the DTO.
        config
            .ForType<Domain.Departments.Department, DotnetDepartmentDto>()
            .Map(dst => dst.Name, src => src.Name ?? string.Empty);

        config.ForType<RemoteDepartment, DepartmentUpdateModel>();
    }
}
