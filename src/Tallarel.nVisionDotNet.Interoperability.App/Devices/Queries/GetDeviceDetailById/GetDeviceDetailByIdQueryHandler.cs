/*
 * Fetches the detailed view of one device through the device connector and maps it to a
 * DeviceDetailDto, raising a not-found error when no details come back.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Common;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using MapsterMapper;
using MediatR;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Queries.GetDeviceDetailById;

public sealed class GetDeviceDetailByIdQueryHandler : IQueryHandler<GetDeviceDetailByIdQuery, DeviceDetailDto>,
    IRequestHandler<GetDeviceDetailByIdQuery, DeviceDetailDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly IMapper _mapper;

    public GetDeviceDetailByIdQueryHandler(IDeviceConnector deviceConnector, IMapper mapper)
    {
        _deviceConnector = deviceConnector;
        _mapper = mapper;
    }

    public async Task<DeviceDetailDto> Handle(GetDeviceDetailByIdQuery request, CancellationToken cancellationToken)
    {
        var detailsResponse = await _deviceConnector.GetDeviceDetailsByIdAsync(request.Id, cancellationToken);

        // The connector answers with a wrapper, so a missing device shows up as null Details
        // rather than as a null response. Only Details is mapped into the result.
        if (detailsResponse.Details == null)
        {
            throw new NotFoundException<ErrorCode>(
                request.Id, ErrorCode.DeviceNotFound, $"Device with id {request.Id} not found.");
        }

        return _mapper.Map<DeviceDetailDto>(detailsResponse.Details);
    }
}
