/*
 * Registers AutoMapper maps that turn fixed asset domain models into contract DTOs, and remote
 * fixed asset responses into update models. Members that are not configured here are matched by
 * name under AutoMapper's default convention.
 */
using AutoMapper;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Updates;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Mapping;

internal sealed class FixedAssetProfile : Profile
{
	public FixedAssetProfile()
	{
		// OwnerHostId feeds OwnerDeviceId. This map leaves the responsible user, owner device and
		// owner department at their defaults. TicketCount counts TicketAssets, so an asset with
		// three linked entries gives 3.
		CreateMap<FixedAsset, FixedAssetDto>()
			.ForMember(dest => dest.OwnerDeviceId, map => map.MapFrom(src => src.OwnerHostId))
			.ForMember(dest => dest.Status, map => map.MapFrom(src => src.Status))
			.ForMember(dest => dest.Type, map => map.MapFrom(src => src.Type))
			.ForMember(dest => dest.ResponsibleUser, map => map.Ignore())
			.ForMember(dest => dest.OwnerDevice, map => map.Ignore())
			.ForMember(dest => dest.OwnerDepartment, map => map.Ignore())
			.ForMember(dest => dest.TicketCount, map => map.MapFrom(src => src.TicketAssets.Count()));

		CreateMap<FixedAssetStatus, FixedAssetStatusDto>();

		CreateMap<FixedAssetType, FixedAssetTypeDto>()
			.ForMember(dest => dest.Folder, map => map.MapFrom(src => src.Folder));

		CreateMap<FixedAssetTypeFolder, FixedAssetTypeFolderDto>();

		CreateMap<FixedAssetType, FixedAssetTypeSimpleDto>();

		CreateMap<FixedAssetTypeFolder, FixedAssetTypeFolderWithItemsDto>()
			.ForMember(dest => dest.Items, map => map.MapFrom(src => src.Items));

		// Every member is copied by matching name, with no custom rules.
		CreateMap<RemoteFixedAsset, FixedAssetUpdateModel>();
	}
}
