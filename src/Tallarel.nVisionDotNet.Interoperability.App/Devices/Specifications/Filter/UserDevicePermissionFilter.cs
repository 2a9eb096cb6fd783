/*
 * Keeps a device when the user holds a permission row for it, or when the device is set as that
 * user's remote-access device.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Specifications.Filter;

public class UserDevicePermissionFilter : IFilter<Device>
{
    private readonly IInteroperabilityDbContext _dbContext;
    private readonly int _userId;

    public UserDevicePermissionFilter(IInteroperabilityDbContext dbContext, int userId)
    {
        _dbContext = dbContext;
        _userId = userId;
    }

    /// <summary>
    /// Either match is enough. A user with neither a permission row nor a matching remote-access
    /// device gets no devices.
    /// </summary>
    public Expression<Func<Device, bool>> Filter =>
        (device) =>
            _dbContext.UserDevicePermissions.Any(p => p.UserId == _userId && p.HostId == device.Id)
            ||
            _dbContext.Users.Any(u => u.Id == _userId && u.UserRemoteAccessDeviceId == device.Id);
}
