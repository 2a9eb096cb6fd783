/*
 * Binds Device, keyed by int, to the generic repository over FixedAssetDbContext and exposes it as
 * IDeviceRepository, adding no members of its own.
 */
using MapsterMapper;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Repositories;

public sealed class DeviceRepository(IMapper mapper, FixedAssetDbContext dbContext)
    : GenericRepository<Device, int, FixedAssetDbContext>(mapper, dbContext),
        IDeviceRepository
{
}
