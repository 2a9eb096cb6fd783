/*
 * Contract for an origin that carries a settable user of type TUser.
 */
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Core.Domain;

public interface IOrigin<TUser> where TUser : CoreUser
{
    TUser User { get; set; }
}
