/*
 * Handles an interaction-mode change by mapping the command to a connector request and passing it,
 * with the caller's cancellation token, to the connector. The connector's reply is then mapped to
 * the result type. The validator requires a session key and a defined mode value.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using FluentValidation;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.SetUserInteractionMode;

public sealed class SetUserInteractionModeCommandHandler : IProxyCommandHandler<SetUserInteractionModeCommand, SetUserInteractionModeResultDto>
{
    private readonly IRemoteAccessConnector _remoteAccessConnector;
    private readonly IMapper _mapper;

    public SetUserInteractionModeCommandHandler(IRemoteAccessConnector remoteAccessConnector, IMapper mapper)
    {
        _remoteAccessConnector = remoteAccessConnector;
        _mapper = mapper;
    }

    public async Task<SetUserInteractionModeResultDto> Handle(SetUserInteractionModeCommand command, CancellationToken cancellationToken)
    {
        var request = _mapper.Map<SetUserInteractionModeRequest>(command);
        // The handler passes the token on unchanged and adds no timeout or retry of its own.
        var response = await _remoteAccessConnector.SetUserInteractionModeAsync(request, cancellationToken);
        return _mapper.Map<SetUserInteractionModeResultDto>(response);
    }
}

public class SetUserInteractionModeCommandValidator : AbstractValidator<SetUserInteractionModeCommand>
{
    public SetUserInteractionModeCommandValidator()
    {
        RuleFor(x => x.VncSessionKey).NotEmpty();
        // IsInEnum rejects integers cast to UserInteractionMode that match no declared member. The
        // enum type alone would accept such values.
        RuleFor(x => x.Value).IsInEnum().WithMessage("Invalid User Interaction Mode.");
    }
}
