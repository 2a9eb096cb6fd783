/*
 * Fetches basic performance data through the device connector. The query is mapped into a
 * connector request, and the connector's response is mapped into a BasicPerformanceDto. Exceptions
 * from the connector propagate unchanged.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;
using MapsterMapper;
using MediatR;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Queries.GetBasicPerformance;

public sealed class GetBasicPerformanceQueryHandler
    : IQueryHandler<GetBasicPerformanceQuery, BasicPerformanceDto>,IRequestHandler<GetBasicPerformanceQuery, BasicPerformanceDto>
{
    private readonly IDeviceConnector _deviceConnector;
    private readonly IMapper _mapper;

    public GetBasicPerformanceQueryHandler(IDeviceConnector deviceConnector, IMapper mapper)
    {
        _deviceConnector = deviceConnector;
        _mapper = mapper;
    }

    public async Task<BasicPerformanceDto> Handle(GetBasicPerformanceQuery query, CancellationToken cancellationToken)
    {
        // The request type is named with its full namespace because that namespace is not among
        // this file's usings.
        var request = _mapper.Map<Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests.GetBasicPerformanceRequest>(query);

        var response = await _deviceConnector.GetBasicPerformanceAsync(request, cancellationToken);

        return _mapper.Map<BasicPerformanceDto>(response);
    }
}
