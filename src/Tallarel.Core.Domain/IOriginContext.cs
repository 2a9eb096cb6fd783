/*
 * Context that combines the origin-core and time contracts with a settable origin whose user is a
 * TUser.
 */
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Core.Domain;

public interface IOriginContext<TOrigin, TUser> : IOriginCoreContext, ITimeContext
    where TOrigin : IOrigin<TUser>
    where TUser : CoreUser
{
    TOrigin Origin { get; set; }
}
