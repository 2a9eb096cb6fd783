using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.HelpDesk.Domain;

/// <summary>
/// Origin context of the helpdesk: who issued the current operation, as a helpdesk Origin and User.
/// </summary>
public interface IOriginContext : IOriginContext<Origin, User>
{
}
