using Tallarel.Core.Domain;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.Domain
{
    /// <summary>
    /// Origin context of the dashboards: who issued the current operation, as a dashboard Origin.
    /// </summary>
    public interface IOriginContext : IOriginContext<Origin, UserOrigin>
    {
    }
}
