/*
 * Exposes the Entity Framework sets for fixed assets, their statuses, types and type folders.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.FixedAssets.App;

public interface IFixedAssetDbContext
{
    DbSet<FixedAsset> FixedAssets { get; }
    DbSet<FixedAssetStatus> FixedAssetStatuses { get; }
    DbSet<FixedAssetType> FixedAssetTypes { get; }
    DbSet<FixedAssetTypeFolder> FixedAssetTypeFolders { get; }
}
