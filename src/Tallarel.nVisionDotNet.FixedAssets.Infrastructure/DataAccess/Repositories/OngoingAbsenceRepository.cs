/*
 * Binds OngoingAbsence, keyed by int, to the generic repository over FixedAssetDbContext and
 * exposes it as IOngoingAbsenceRepository, adding no members of its own.
 */
using MapsterMapper;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Repositories;

public sealed class OngoingAbsenceRepository(IMapper mapper, FixedAssetDbContext dbContext)
    : GenericRepository<OngoingAbsence, int, FixedAssetDbContext>(mapper, dbContext),
        IOngoingAbsenceRepository
{
}
