/*
 * Records that the user with the given id is online.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Services;

public interface IUserPresenceService
{
    ValueTask MarkUserOnlineAsync(int userId);
}
