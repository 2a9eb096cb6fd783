/*
 * Answers the console notifications query by passing it to the configuration proxy. The mapper
 * first turns the query into a GetConsoleNotificationsRequest. The connector fetches the response
 * with the caller's cancellation token. The mapper then turns that response into the DTO. Both
 * conversions use SystemMappingConfig's registrations.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.System.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.System.Queries.GetConsoleNotifications;

internal sealed class GetConsoleNotificationsQueryHandler : IQueryHandler<GetConsoleNotificationsQuery, ConsoleNotificationsDto>
{
    private readonly IConfigurationConnector configurationConnector;
    private readonly IMapper mapper;

    public GetConsoleNotificationsQueryHandler(IConfigurationConnector configurationConnector, IMapper mapper)
    {
        this.configurationConnector = configurationConnector;
        this.mapper = mapper;
    }

    public async Task<ConsoleNotificationsDto> Handle(GetConsoleNotificationsQuery query, CancellationToken cancellationToken)
    {
        // Uses the IMessage mapping in SystemMappingConfig, which copies the session token from
        // SessionTokenValueProvider into the request.
        var proxyRequest = mapper.Map<GetConsoleNotificationsRequest>(query);

        var proxyResponse = await configurationConnector.GetConsoleNotificationsAsync(proxyRequest, cancellationToken);

        // Nested notification types become their DTO types through the per-type registrations in
        // SystemMappingConfig.
        return mapper.Map<ConsoleNotificationsDto>(proxyResponse);
    }
}
