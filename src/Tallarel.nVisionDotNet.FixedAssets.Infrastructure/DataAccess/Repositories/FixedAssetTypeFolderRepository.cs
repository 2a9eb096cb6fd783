/*
 * Binds FixedAssetTypeFolder, keyed by int, to the generic repository over FixedAssetDbContext as
 * IFixedAssetTypeFolderRepository, adding no members of its own.
 */
using MapsterMapper;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Repositories;

public sealed class FixedAssetTypeFolderRepository(IMapper mapper, FixedAssetDbContext dbContext)
    : GenericRepository<FixedAssetTypeFolder, int, FixedAssetDbContext>(mapper, dbContext),
        IFixedAssetTypeFolderRepository
{
    
}
