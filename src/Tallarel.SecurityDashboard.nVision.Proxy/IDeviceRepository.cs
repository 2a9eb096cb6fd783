using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    /// <summary>
    /// Reads the nVision devices: one by id, all of them, or filtered and ordered.
    /// </summary>
    public interface IDeviceRepository : IReadingRepository<int, Device>,
        IReadingAllRepository<int, Device>,
        IReadingWithFiltersAndOrderingRepository<int, Device>
    {
        IQueryable<Device> Get(IEnumerable<Expression<System.Func<Device, bool>>> filters);
    }
}
