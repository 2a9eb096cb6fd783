/*
 * Answers a map-tree query in three steps: it converts the query to a GetMapTreeRequest, fetches
 * the tree through the device connector, and converts the response to a MapTreeDto.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Mapster;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Maps.Queries.GetMapTree;

public class GetMapTreeQueryHandler : IQueryHandler<GetMapTreeQuery, MapTreeDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly IMapper _mapper;

    public GetMapTreeQueryHandler(IDeviceConnector deviceConnector, IMapper mapper)
    {
        _deviceConnector = deviceConnector;
        _mapper = mapper;
    }

    public async Task<MapTreeDto> Handle(GetMapTreeQuery query, CancellationToken cancellationToken)
    {
        var request = _mapper.Map<GetMapTreeRequest>(query);
        // Only the connector call receives the cancellation token. If the connector throws, the
        // exception propagates to the caller and no response is mapped.
        var response = await _deviceConnector.GetMapTreeAsync(request, cancellationToken);
        return _mapper.Map<MapTreeDto>(response);
    }
}
