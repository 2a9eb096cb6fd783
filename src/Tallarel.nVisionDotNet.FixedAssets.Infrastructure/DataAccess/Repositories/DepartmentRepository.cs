/*
 * Binds Department, keyed by int, to the generic repository over FixedAssetDbContext and exposes
 * it as IDepartmentRepository, adding no members of its own.
 */
using MapsterMapper;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Repositories;

public sealed class DepartmentRepository(IMapper mapper, FixedAssetDbContext dbContext)
    : GenericRepository<Department, int, FixedAssetDbContext>(mapper, dbContext),
        IDepartmentRepository
{
}
