/*
 * Registers AutoMapper maps in both directions: department commands and queries become proxy
 * requests, and proxy department responses become contract DTOs and update models. On every
 * request map the session token comes from a resolver rather than from the source object.
 */
using AutoMapper;
using Tallarel.nVisionDotNet.Common.App.Automapper;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Queries;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.App.Departments
{
    public class DepartmentMappingProfile : Profile
    {        
        public DepartmentMappingProfile()
        {
            // With this set, a null source collection maps to a null destination collection
            // instead of an empty one.
            AllowNullCollections = true;

            #region Interoperability.Contracts -> nVisionProxy.Abstractions

            // SessionToken is filled by SessionTokenValueResolver, not copied from the command;
            // all other members match by name.
            CreateMap<AddDepartmentCommand, AddDepartmentRequest>()
                .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());

            CreateMap<EditDepartmentCommand, EditDepartmentRequest>()
                .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());

            CreateMap<DeleteDepartmentCommand, DeleteDepartmentRequest>()
                .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());

            CreateMap<GetDepartmentsQuery, GetDepartmentsRequest>()
                .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());

            #endregion

            #region nVisionProxy.Abstractions -> Interoperability.Contracts
            // These maps use name matching only. The Department map lets AutoMapper convert
            // Department members nested in the list response.
            CreateMap<DepartmentListResponse, DepartmentListDto>();
            CreateMap<Department, DepartmentDto>();
            CreateMap<RemoteDepartment, DepartmentUpdateModel>();
            #endregion
        }
    }
}
