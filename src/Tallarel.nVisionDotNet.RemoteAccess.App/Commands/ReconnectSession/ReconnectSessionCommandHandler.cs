/*
 * Handles a reconnect command by mapping it to a connector request, awaiting the connector's
 * reconnect call, and mapping the reply to the same result type that a new session start returns.
 * A separate validator rejects commands that lack a session key.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using FluentValidation;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.ReconnectSession;

public sealed class ReconnectSessionCommandHandler : IProxyCommandHandler<ReconnectSessionCommand, StartSessionResultDto>
{
    private readonly IRemoteAccessConnector _remoteAccessConnector;
    private readonly IMapper _mapper;

    public ReconnectSessionCommandHandler(IRemoteAccessConnector remoteAccessConnector, IMapper mapper)
    {
        _remoteAccessConnector = remoteAccessConnector;
        _mapper = mapper;
    }

    public async Task<StartSessionResultDto> Handle(ReconnectSessionCommand command, CancellationToken cancellationToken)
    {
        // The mapper builds the connector request from the command, whose session key is its only
        // property.
        var request = _mapper.Map<ActiveVNCSessionRequest>(command);
        var response = await _remoteAccessConnector.ReconnectSessionAsync(request, cancellationToken);
        return _mapper.Map<StartSessionResultDto>(response);
    }
}

public class ReconnectSessionCommandValidator : AbstractValidator<ReconnectSessionCommand>
{
    public ReconnectSessionCommandValidator()
    {
        // NotEmpty fails on null, empty or whitespace-only keys.
        RuleFor(x => x.VncSessionKey).NotEmpty();
    }
}
