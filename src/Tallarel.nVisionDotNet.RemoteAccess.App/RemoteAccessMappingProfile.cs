/*
 * Defines AutoMapper maps that turn app-layer queries and commands into nVision proxy request
 * objects and turn proxy responses back into contract DTOs. The request maps take SessionToken
 * from SessionTokenValueResolver rather than from any member of the source object. The response
 * maps mostly rely on matching member names.
 */
using Tallarel.nVisionDotNet.Common.App.Automapper;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.RemoteAccess.App.Commands.ReconnectSession;
using Tallarel.nVisionDotNet.RemoteAccess.App.Commands.SetUserInteractionMode;
using Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartQuickHelpSession;
using Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartSession;
using Tallarel.nVisionDotNet.RemoteAccess.App.Queries.GetConnectedOperators;
using Tallarel.nVisionDotNet.RemoteAccess.App.Queries.GetSessions;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;
using AutoMapper;
using ClientModels = Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;

namespace Tallarel.nVisionDotNet.RemoteAccess.App;

public class RemoteAccessMappingProfile : Profile
{
    public RemoteAccessMappingProfile()
    {
        CreateMap<GetSessionsQuery, GetSessionsRequest>()
           .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());
        // Two different sources, this query and ReconnectSessionCommand, both produce
        // ActiveVNCSessionRequest, each filling the token the same way.
        CreateMap<GetConnectedOperatorsQuery, ActiveVNCSessionRequest>()
           .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());
        CreateMap<StartSessionCommand, StartSessionRequest>()
           .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());
        CreateMap<StartQuickHelpSessionCommand, StartQuickHelpSessionRequest>()
           .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());
        CreateMap<ReconnectSessionCommand, ActiveVNCSessionRequest>()
           .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());
        // The command's Value member becomes UserInteractionMode; because the names differ, name
        // matching alone would not pair them.
        CreateMap<SetUserInteractionModeCommand, SetUserInteractionModeRequest>()
           .ForMember(dst => dst.UserInteractionMode, opt => opt.MapFrom(src => src.Value))
           .ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());

        // There are no member options here, so every destination member must match a source member
        // by name or AutoMapper's default flattening.
        CreateMap<SessionListResponse, SessionListDto>();
        CreateMap<Session, SessionDto>();
        // A null, empty or whitespace-only ErrorMessage, for example "  ", becomes null. Any other
        // text is copied unchanged. Before members are mapped, BeforeMap passes src.Result to
        // ValidateEnumMapping, which compares it against the contracts StartSessionResult enum.
        CreateMap<ClientModels.StartSessionResponse, StartSessionResultDto>()
           .ForMember(dst => dst.ErrorMessage,
                opt => opt.MapFrom<string>(src => string.IsNullOrWhiteSpace(src.ErrorMessage) ? null : src.ErrorMessage))
           .BeforeMap((src, dest) =>
                EnumValidatorExtensions.ValidateEnumMapping<nVisionProxy.Abstractions.RemoteAccess.Models.Responses.StartSessionResult,
                    RemoteAccess.Contracts.Models.StartSessionResult>(src.Result));

        // Like the maps below, this relies on matching member names only.
        CreateMap<SetUserInteractionModeResponse, SetUserInteractionModeResultDto>();
        CreateMap<UserInfoWithIssue, UserInfoWithIssueDto>();
        CreateMap<OperatorUserInfo, OperatorUserInfoDto>();
    }
}
