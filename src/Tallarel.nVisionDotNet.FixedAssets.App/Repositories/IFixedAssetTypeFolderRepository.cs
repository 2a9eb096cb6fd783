/*
 * Repository for FixedAssetTypeFolder entities keyed by int; it adds no members of its own.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Repositories;

public interface IFixedAssetTypeFolderRepository : IGenericRepository<FixedAssetTypeFolder, int>;
