/*
 * Reads device details from the public database context for the device facade.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.NVisionPublic;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Devices;

public sealed partial class DeviceDbService : IDeviceDbService
{
    private INVisionPublicDbContext _dbContext;

    public DeviceDbService(INVisionPublicDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    /// <summary>
    /// Despite its name, this executes the query: it calls the one-argument overload to build it
    /// and takes the first row, or the default when no device has the id.
    /// </summary>
    public async Task<DeviceDetails> GetDeviceDetailsByIdQuery(int id, CancellationToken cancellationToken = default)
    => await GetDeviceDetailsByIdQuery(id)
        .FirstOrDefaultAsync(cancellationToken);
}
