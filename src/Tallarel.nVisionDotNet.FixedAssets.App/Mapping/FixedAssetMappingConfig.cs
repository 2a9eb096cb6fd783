/*
 * Registers Mapster mappings from domain fixed-asset models to contract DTOs, and from a remote
 * asset response to the domain update model. The asset DTO's user, device and department objects
 * are ignored and left unset here, and FixedAssetMappingService loads them later from the id
 * fields.
 */
using System.Linq;
using Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Updates;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions.Models.Responses;
using Mapster;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Mapping;

internal sealed class FixedAssetMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        config.ForType<FixedAsset, FixedAssetDto>()
              .Map(dst => dst.OwnerDeviceId, src => src.OwnerHostId)
              .Map(dst => dst.Status, src => src.Status)
              .Map(dst => dst.Type, src => src.Type)
              .Ignore(dst => dst.ResponsibleUser!)
              .Ignore(dst => dst.OwnerDevice!)
              .Ignore(dst => dst.OwnerDepartment!)
              .Map(dst => dst.TicketCount, src => src.TicketAssets.Count());
        
        config.ForType<FixedAssetStatus, FixedAssetStatusDto>();
        
        config.ForType<FixedAssetType, FixedAssetTypeDto>()
              .Map(dst => dst.Folder, src => src.Folder);
        
        config.ForType<FixedAssetTypeFolder, FixedAssetTypeFolderDto>();
        
        config.ForType<FixedAssetType, FixedAssetTypeSimpleDto>();
        config.ForType<FixedAssetTypeFolder, FixedAssetTypeFolderWithItemsDto>()
              .Map(dst => dst.Items, src => src.Items);

        config.ForType<RemoteFixedAsset, FixedAssetUpdateModel>();
    }
} 
