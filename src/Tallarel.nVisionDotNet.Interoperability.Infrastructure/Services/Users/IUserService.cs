/*
 * Looks up a user id by session id, with null when none matches, and returns the role claims for a
 * user.
 */
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services.Users
{
    public interface IUserService
    {

        Task<int?> GetUserIdBySessionIdAsync(string sessionId);

        Task<List<Claim>> GetUserClaimRolesAsync(int userId);
    }
}
