using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Queries.GetSessions;

/// <summary>
/// Handles the processing of <see cref="GetSessionsQuery"/> queries.
/// </summary>
/// <remarks>This class is typically used in conjunction with a mediator or query bus to retrieve and map
/// available Session items based on the provided query parameters. The mapping service is used to convert the
/// returned dataset to strongly-typed data transfer objects.</remarks>
public sealed class GetSessionsQueryHandler(IRemoteAccessConnector remoteAccessConnector, IMapper mapper)
    : IQueryHandler<GetSessionsQuery, SessionListDto>
{
    /// <summary>
    /// Keeps the connector used to fetch sessions for the device given in the query.
    /// </summary>
    private readonly IRemoteAccessConnector _remoteAccessConnector = remoteAccessConnector;
    private readonly IMapper _mapper = mapper;

    /// <summary>
    /// Maps the query to a request, which adds SessionToken through the base rule, then calls the
    /// connector and maps the reply. A null collection in the reply comes back as an empty
    /// collection.
    /// </summary>
    public async Task<SessionListDto> Handle(GetSessionsQuery query, CancellationToken cancellationToken)
    {
        var request = _mapper.Map<GetSessionsRequest>(query);
        var response = await _remoteAccessConnector.GetSessionsAsync(request, cancellationToken);
        return _mapper.Map<SessionListDto>(response);
    }
}
