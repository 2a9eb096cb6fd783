using Tallarel.Core.Domain;
using Tallarel.Interoperability.DomainModel;
using Tallarel.Interoperability.DomainModel.Users;

namespace Tallarel.Interoperability.Domain
{
    /// <summary>
    /// Origin context of the service module: who issued the current operation, as an
    /// interoperability Origin.
    /// </summary>
    public interface IOriginContext : IOriginContext<Origin, User>
    {
    }
}
