/*
 * Caches session validation results per token: GetOrCreate calls the factory on a cache miss, and
 * Clear removes a token's entry.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Models;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Services;

public interface IUserSessionCacheService
{
    ValueTask<UserSessionResult> GetOrCreate(string token, Func<string, Task<UserSessionResult>> factory);

    void Clear(string token);
}
