/*
 * Handles a map-devices query in three steps: it maps the query to a GetMapDevicesRequest, fetches
 * the result through the device connector, and maps the response to a DeviceListDto.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Queries.GetMapDevices;

public sealed class GetMapDevicesQueryHandler : IQueryHandler<GetMapDevicesQuery, DeviceListDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly IMapper _mapper;

    public GetMapDevicesQueryHandler(IDeviceConnector deviceConnector, IMapper mapper)
    {
        _deviceConnector = deviceConnector;
        _mapper = mapper;
    }
    
    public async Task<DeviceListDto> Handle(GetMapDevicesQuery query, CancellationToken cancellationToken)
    {
        // The GetMapDevicesQuery to GetMapDevicesRequest rule also fills the session token.
        var request = _mapper.Map<GetMapDevicesRequest>(query);
        
        var response = await _deviceConnector.GetMapDevicesAsync(request, cancellationToken);

        // The cancellation token reaches only the connector call; neither mapping step receives
        // it.
        return _mapper.Map<DeviceListDto>(response);
    }
}
