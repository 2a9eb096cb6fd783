using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Commands.StartSession;

/// <summary>
/// Handles the processing of <see cref="StartSessionCommand"/> commands.
/// </summary>
/// <remarks>This class is typically used in conjunction with a mediator or command bus to handle and map
/// command results to strongly-typed data transfer objects. The mapping service is used to convert the
/// returned dataset to the expected output model.</remarks>
public sealed class StartSessionCommandHandler(IRemoteAccessConnector remoteAccessConnector, IMapper mapper) : IProxyCommandHandler<StartSessionCommand, StartSessionResultDto>
{
    private readonly IRemoteAccessConnector _remoteAccessConnector = remoteAccessConnector;
    private readonly IMapper _mapper = mapper;

    /// <summary>
    /// Maps the command to a request, calls the connector, and maps the reply. A blank ErrorMessage
    /// in the reply comes back as null.
    /// </summary>
    public async Task<StartSessionResultDto> Handle(StartSessionCommand command, CancellationToken cancellationToken)
    {
        var request = _mapper.Map<StartSessionRequest>(command);
        var response = await _remoteAccessConnector.StartSessionAsync(request, cancellationToken);
        return _mapper.Map<StartSessionResultDto>(response);
    }
}
