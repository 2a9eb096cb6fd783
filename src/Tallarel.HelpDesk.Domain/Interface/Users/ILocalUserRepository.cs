using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Model.Users;

namespace Tallarel.HelpDesk.Domain.Interface.Users
{
    /// <summary>
    /// The help desk's local copy of the nVision users; deleted and merged users stay as flagged rows.
    /// </summary>
    public interface ILocalUserRepository :
        Tallarel.Core.Domain.Interface.Users.ILocalUserRepository<User, UserRoleHd, int, UserUpdater>
    {
    }
}
