/*
 * Describes a device query as filters, an order and optional paging. Deleted devices are always
 * excluded. When a user id is given, only devices that user may access are kept. Results are
 * ordered by device id, ascending.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Specifications.Order;

namespace Tallarel.nVisionDotNet.Interoperability.App.Devices.Specifications;

public class DeviceSpecification : ISpecification<Device>
{
    private IInteroperabilityDbContext _dbContext;
    private readonly int? _userId;
    
    public DeviceSpecification(IInteroperabilityDbContext dbContext, int? userId)
    {
        _dbContext = dbContext;
        _userId = userId;
    }
    
    public int? Skip { get; set; }
    public int? Take { get; set; }
    
    /// <summary>
    /// The filters are yielded lazily. A null user id adds no permission filter, so every device
    /// that is not deleted passes.
    /// </summary>
    public IEnumerable<IFilter<Device>> AsEnumerableFilters()
    {
        yield return new NotDeletedFilter();

        if (_userId != null)
        {
            yield return new UserDevicePermissionFilter(_dbContext, _userId.Value);
        }
    }
    

    public IOrder<Device> OrderBy() => new DeviceIdOrder();
    
}
