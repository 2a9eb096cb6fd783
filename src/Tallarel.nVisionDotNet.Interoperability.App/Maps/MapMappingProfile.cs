/*
 * Maps the map-tree query to its proxy request, with SessionToken supplied by
 * SessionTokenValueResolver, and maps the tree response and its node type to contract DTOs.
 */
using Tallarel.nVisionDotNet.Common.App.Automapper;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Maps.Queries;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;
using AutoMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Maps;

public class MapMappingProfile : Profile
{
	public MapMappingProfile()
	{
		// A null collection in a response stays null rather than becoming an empty one.
		AllowNullCollections = true;
		CreateMap<GetMapTreeQuery, GetMapTreeRequest>()
			.ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>());
		CreateMap<MapTreeResponse, MapTreeDto>();
		CreateMap<MapNode, MapNodeDto>();
	}
}
