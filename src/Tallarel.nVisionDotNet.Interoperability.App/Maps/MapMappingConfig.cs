/*
 * Sets up the Mapster mappings for the map tree query. Any message maps to a GetMapTreeRequest
 * whose session token comes from SessionTokenValueProvider. The proxy's tree response and its
 * nodes map to DTOs.
 */
using Tallarel.nVisionDotNet.Common.App.Mapster;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;
using Mapster;

namespace Tallarel.nVisionDotNet.Interoperability.App.Maps;

internal sealed class MapMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        config.ForType<Common.Contracts.Messaging.IMessage, GetMapTreeRequest>()
            .Map(dst => dst.SessionToken, SessionTokenValueProvider.Resolve);

        config.ForType<MapTreeResponse, MapTreeDto>();

        // MaxDepth limits the recursive Nodes mapping to 100 levels of nesting.
        config.ForType<MapNode, MapNodeDto>()
            .Map(dst => dst.Nodes, src => src.Nodes)
            .MaxDepth(100);
    }
}
