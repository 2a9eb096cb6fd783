/*
 * Builds AutoMapper maps for device data in both directions. Device queries become proxy requests
 * whose SessionToken comes from SessionTokenValueResolver, not from the query. Proxy responses and
 * their nested models become contract DTOs, and a remote device maps to both a simple DTO and a
 * domain update model.
 */
using Tallarel.nVisionDotNet.Common.App.Automapper;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Devices.Queries;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;
using AutoMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices;

public sealed class DeviceMappingProfile : Profile
{
	public DeviceMappingProfile()
	{
		// This is set before the maps, so a null source collection maps to null instead of
		// AutoMapper's default empty collection.
		AllowNullCollections = true;
		CreateMap<GetAllDevicesQuery, GetAllDevicesRequest>()
			.ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>())
			;
		CreateMap<GetMapDevicesQuery, GetMapDevicesRequest>()
			.ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>())
			;

		CreateMap<GetBasicPerformanceQuery, GetBasicPerformanceRequest>()
			.ForMember(dst => dst.SessionToken, opt => opt.MapFrom<SessionTokenValueResolver>())
			;

		// This map runs opposite to its neighbours, turning a contract DTO into a proxy model.
		CreateMap<PreviousCpuPerformanceDto, PreviousCpuPerformance>();

		CreateMap<DeviceListResponse, DeviceListDto>();
		CreateMap<Device, DeviceDto>();

		CreateMap<BasicPerformanceResponse, BasicPerformanceDto>();
		CreateMap<CpuPerformance, CpuPerformanceDto>();
		CreateMap<UserInfoWithIssue, UserInfoWithIssueDto>();

		CreateMap<DeviceDetails, DeviceDetailDto>();
		CreateMap<StorageVolume, StorageVolumeDto>();

		// Ip and IpAddress differ in name, so this pair needs an explicit member map, while
		// same-named members copy by convention.
		CreateMap<RemoteDevice, DeviceSimpleDto>()
			.ForMember(dst => dst.IpAddress, opt => opt.MapFrom(src => src.Ip));

		// Name feeds DeviceName, and the update model's other same-named members fill by
		// convention.
		CreateMap<RemoteDevice, DeviceUpdateModel>()
			.ForMember(dst => dst.FriendlyName, opt => opt.MapFrom(src => src.FriendlyName))
			.ForMember(dst => dst.DeviceName, opt => opt.MapFrom(src => src.Name));
	}
}
