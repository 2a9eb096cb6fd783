using System.Threading.Tasks;

namespace Tallarel.nVision.Web.RestApi
{
    /// <summary>
    /// Turns a session token into the identity of its user, or null when the token names no user.
    /// </summary>
    public interface IUserIdentityResolver
    {
        Task<IUserIdentity> Resolve(string authenticationToken);
    }
}
