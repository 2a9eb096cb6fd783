using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.RemoteAccess.Contracts.Models;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess.Models.Requests;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Queries.GetConnectedOperators;

/// <summary>
/// Handles the processing of <see cref="GetConnectedOperatorsQuery"/> queries.
/// </summary>
/// <remarks>This class is typically used in conjunction with a mediator or query bus to retrieve and map
/// available Operator items based on the provided query parameters. The mapping service is used to convert the
/// returned dataset to strongly-typed data transfer objects.</remarks>
public sealed class GetConnectedOperatorsQueryHandler(IRemoteAccessConnector remoteAccessConnector, IMapper mapper)
    : IQueryHandler<GetConnectedOperatorsQuery, IReadOnlyCollection<OperatorUserInfoDto>>
{
    private readonly IRemoteAccessConnector _remoteAccessConnector = remoteAccessConnector;
    private readonly IMapper _mapper = mapper;

    /// <summary>
    /// Turns the key into an ActiveVNCSessionRequest, which carries the session token, and returns
    /// operator DTOs.
    /// </summary>
    public async Task<IReadOnlyCollection<OperatorUserInfoDto>> Handle(GetConnectedOperatorsQuery query, CancellationToken cancellationToken)
    {
        var request = _mapper.Map<ActiveVNCSessionRequest>(query);
        var response = await _remoteAccessConnector.GetConnectedOperatorsAsync(request, cancellationToken);

      // When the connector returns null, the caller gets an empty collection instead of null, so
      // the result can always be enumerated.
      if (response is null)
        return Array.Empty<OperatorUserInfoDto>();

      // Maps to an array because arrays satisfy IReadOnlyCollection.
      return _mapper.Map<OperatorUserInfoDto[]>(response);
    }
}
