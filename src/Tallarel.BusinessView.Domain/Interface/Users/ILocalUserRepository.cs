using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Domain.Interface.Users
{
    /// <summary>
    /// The business view's local copy of the nVision users; deleted and merged users stay as flagged rows.
    /// </summary>
    public interface ILocalUserRepository :
        ILocalUserRepository<User, UserRoleSt, int, UserUpdater>,
        IReadingWithFiltersAndOrderingRepository<int, User>
    {
    }
}
