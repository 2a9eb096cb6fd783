/*
 * Binds FixedAsset, keyed by int, to the generic repository over FixedAssetDbContext and exposes
 * it as IFixedAssetRepository, with no members of its own.
 */
using MapsterMapper;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Repositories;

public sealed class FixedAssetRepository(IMapper mapper, FixedAssetDbContext dbContext)
    : GenericRepository<FixedAsset, int, FixedAssetDbContext>(mapper, dbContext),
        IFixedAssetRepository
{
}
