/*
 * Serves Device entities keyed by int through GenericRepository over InteroperabilityDbContext. It
 * has no members of its own, so every operation it offers is inherited and uses the injected
 * mapper and context.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Repositories;

public sealed class DeviceRepository(IMapper mapper, InteroperabilityDbContext dbContext)
    : GenericRepository<Device, int, InteroperabilityDbContext>(mapper, dbContext), IDeviceRepository;
