using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.SecurityDashboard.DomainModel.nVision;

namespace Tallarel.SecurityDashboard.nVision.Proxy
{
    /// <summary>
    /// Reads the nVision application groups.
    /// </summary>
    public interface IApplicationGroupRepository : IReadingAllRepository<string, ApplicationGroup>
    {
    }
}
