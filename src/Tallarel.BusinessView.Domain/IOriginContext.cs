using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.Domain
{
    /// <summary>
    /// Origin context of the business view: who issued the current operation, as its Origin and UserOrigin.
    /// </summary>
    public interface IOriginContext : IOriginContext<Origin, UserOrigin>
    {
    }
}
