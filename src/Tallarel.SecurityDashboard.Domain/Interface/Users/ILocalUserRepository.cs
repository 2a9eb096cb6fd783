using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.Domain.Interface.Users
{
    /// <summary>
    /// Reads the dashboard's local copy of the nVision users.
    /// </summary>
    public interface ILocalUserRepository : IReadingRepository<int, User>, IReadingAllRepository<int, User>
    {
    }
}
