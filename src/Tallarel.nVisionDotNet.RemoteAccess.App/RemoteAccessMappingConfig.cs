/*
 * Configures Mapster so that the app's queries and commands become proxy request models, and proxy
 * responses come back as contract DTOs. The handlers only call Map with a target type, so each
 * pair they use must be set up here. A base rule from IMessage to RequestBase fills SessionToken
 * through SessionTokenValueProvider.Resolve. The six pairs listed under Include inherit that rule.
 */
using Tallarel.nVisionDotNet.Common.App.Mapster;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.RemoteAccess.App.Commands.ReconnectSession;
using Tallarel.nVisionDotNet.RemoteAccess.App.Commands.SetUserInteractionMode;
using Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartQuickHelpSession;
using Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartSession;
using Tallarel.nVisionDotNet.RemoteAccess.App.Queries.GetConnectedOperators;
using Tallarel.nVisionDotNet.RemoteAccess.App.Queries.GetSessions;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Responses;
using Mapster;

namespace Tallarel.nVisionDotNet.RemoteAccess.App;

public class RemoteAccessMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        // Lets a mapping whose destination derives from a configured base type pick up that base
        // type's settings.
        config.AllowImplicitDestinationInheritance = true;
        // Turns null collection members of any destination into empty collections.
        config.Default.AddDestinationTransform(DestinationTransform.EmptyCollectionIfNull);

        // GetConnectedOperatorsQuery and ReconnectSessionCommand both target
        // ActiveVNCSessionRequest, so each one needs its own Include.
        config.ForType<IMessage, RequestBase>()
            .Map(dst => dst.SessionToken, SessionTokenValueProvider.Resolve)
            .Include<GetSessionsQuery, GetSessionsRequest>()
            .Include<GetConnectedOperatorsQuery, ActiveVNCSessionRequest>()
            .Include<StartSessionCommand, StartSessionRequest>()
            .Include<StartQuickHelpSessionCommand, StartQuickHelpSessionRequest>()
            .Include<ReconnectSessionCommand, ActiveVNCSessionRequest>()
            .Include<SetUserInteractionModeCommand, SetUserInteractionModeRequest>();

        config.ForType<GetSessionsQuery, GetSessionsRequest>();
        config.ForType<GetConnectedOperatorsQuery, ActiveVNCSessionRequest>();
        config.ForType<StartSessionCommand, StartSessionRequest>();
        config.ForType<StartQuickHelpSessionCommand, StartQuickHelpSessionRequest>();
        // IgnoreCase lets source and destination names that differ only in letter case still
        // match.
        config.ForType<ReconnectSessionCommand, ActiveVNCSessionRequest>()
            .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
        // The request's UserInteractionMode comes from the command's Value member.
        config.ForType<SetUserInteractionModeCommand, SetUserInteractionModeRequest>()
            .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase)
            .Map(dst => dst.UserInteractionMode, src => src.Value);

        config.ForType<SessionListResponse, SessionListDto>();
        config.ForType<Session, SessionDto>()
            .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
        // A blank or whitespace-only ErrorMessage becomes null, so "  " maps to null while
        // "Timeout" is kept as is.
        config.ForType<StartSessionResponse, StartSessionResultDto>()
            .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase)
            .Map(dst => dst.ErrorMessage, src => string.IsNullOrWhiteSpace(src.ErrorMessage) ? null : src.ErrorMessage);

        config.ForType<SetUserInteractionModeResponse, SetUserInteractionModeResultDto>()
            .NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);

        config.ForType<UserInfoWithIssue, UserInfoWithIssueDto>();
        config.ForType<OperatorUserInfo, OperatorUserInfoDto>();
    }
}
