/*
 * Resolves a session id asynchronously to a nullable user id.
 */
using System.Threading.Tasks;

namespace Tallarel.Core.Domain.Interface.Users;

public interface IUserSession
{
    Task<int?> GetSessionUserId(string sessionId);
}
