/*
 * Declares remote user group lookups: one group by integer id, and all groups as a list result.
 * The proxy is disposable.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.UserGroups;

public interface IUserGroupServerProxy : IDisposable
{
    Task<RemoteUserGroup> GetGroupById(int id, CancellationToken cancellationToken = default);
    Task<UserGroupListResult> GetGroups(CancellationToken cancellationToken = default);
}
