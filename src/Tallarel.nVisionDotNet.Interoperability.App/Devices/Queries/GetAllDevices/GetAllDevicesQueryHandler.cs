/*
 * Lists devices through the device connector. The query is mapped into a connector request, the
 * connector fetches devices by session token, and its response is mapped into a DeviceListDto. No
 * filtering or checks happen here, and any exception from the connector propagates to the caller.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using MapsterMapper;
using MediatR;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Queries.GetAllDevices;

public sealed class GetAllDevicesQueryHandler
    : IQueryHandler<GetAllDevicesQuery, DeviceListDto>,
        IRequestHandler<GetAllDevicesQuery, DeviceListDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly IMapper _mapper;

    public GetAllDevicesQueryHandler(IDeviceConnector deviceConnector, IMapper mapper)
    {
        _deviceConnector = deviceConnector;
        _mapper = mapper;
    }

    public async Task<DeviceListDto> Handle(GetAllDevicesQuery query, CancellationToken cancellationToken)
    {
        var request = _mapper.Map<GetAllDevicesRequest>(query);

        var response = await _deviceConnector.GetDevicesBySessionTokenAsync(request, cancellationToken);

        return _mapper.Map<DeviceListDto>(response);
    }
}
