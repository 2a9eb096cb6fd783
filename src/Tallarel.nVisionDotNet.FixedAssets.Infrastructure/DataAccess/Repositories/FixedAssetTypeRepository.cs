/*
 * Binds FixedAssetType, keyed by int, to the generic repository over FixedAssetDbContext as
 * IFixedAssetTypeRepository, adding no members of its own.
 */
using MapsterMapper;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Repositories;

public sealed class FixedAssetTypeRepository(IMapper mapper, FixedAssetDbContext dbContext)
    : GenericRepository<FixedAssetType, int, FixedAssetDbContext>(mapper, dbContext),
        IFixedAssetTypeRepository
{
    
}
