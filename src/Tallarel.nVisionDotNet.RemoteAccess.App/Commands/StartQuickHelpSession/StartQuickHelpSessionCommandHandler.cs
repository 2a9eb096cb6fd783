/*
 * Starts a quick-help session from a token. The handler maps the command to a connector request,
 * awaits the connector's quick-help call, and maps the reply to the shared start-session result
 * type, the same type a reconnect returns. The validator requires the token to be present.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using FluentValidation;
using Mapster;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartQuickHelpSession;

public sealed class StartQuickHelpSessionCommandHandler : IProxyCommandHandler<StartQuickHelpSessionCommand, StartSessionResultDto>
{
    private readonly IRemoteAccessConnector _remoteAccessConnector;
    private readonly IMapper _mapper;

    public StartQuickHelpSessionCommandHandler(IRemoteAccessConnector remoteAccessConnector, IMapper mapper)
    {
        _remoteAccessConnector = remoteAccessConnector;
        _mapper = mapper;
    }

    public async Task<StartSessionResultDto> Handle(StartQuickHelpSessionCommand command, CancellationToken cancellationToken)
    {
        // The mapper builds the connector's request from the command, so the token reaches the
        // connector through the mapping.
        var request = _mapper.Map<StartQuickHelpSessionRequest>(command);
        var response = await _remoteAccessConnector.StartQuickHelpSessionAsync(request, cancellationToken);
        return _mapper.Map<StartSessionResultDto>(response);
    }
}

public class StartQuickHelpSessionCommandValidator : AbstractValidator<StartQuickHelpSessionCommand>
{
    public StartQuickHelpSessionCommandValidator()
    {
        // NotEmpty fails for a null, empty or whitespace-only token.
        RuleFor(x => x.QuickHelpToken).NotEmpty();
    }
}
