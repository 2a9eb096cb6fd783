/*
 * Looks up one device through the device connector by id and maps it to a DeviceSimpleDto, turning
 * a missing device into a not-found error.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Common;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using MapsterMapper;
using MediatR;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Queries.GetDeviceById;

public sealed class GetDeviceByIdQueryHandler : IQueryHandler<GetDeviceByIdQuery, DeviceSimpleDto>,
    IRequestHandler<GetDeviceByIdQuery, DeviceSimpleDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly IMapper _mapper;

    public GetDeviceByIdQueryHandler(IDeviceConnector deviceConnector, IMapper mapper)
    {
        _deviceConnector = deviceConnector;
        _mapper = mapper;
    }
    
    public async Task<DeviceSimpleDto> Handle(GetDeviceByIdQuery request, CancellationToken cancellationToken)
    {
        // The id is passed to the connector directly; no request object or session token is built
        // here.
        var response = await _deviceConnector.GetDeviceByIdAsync(request.Id, cancellationToken);

        // A null response means the connector found no device. The NotFoundException carries the
        // id and the DeviceNotFound code, so callers can report which device was missing.
        if (response == null)
        {
            throw new NotFoundException<ErrorCode>(
                request.Id, ErrorCode.DeviceNotFound, $"Device with id {request.Id} not found.");
        }

        return _mapper.Map<DeviceSimpleDto>(response);
    }
}
