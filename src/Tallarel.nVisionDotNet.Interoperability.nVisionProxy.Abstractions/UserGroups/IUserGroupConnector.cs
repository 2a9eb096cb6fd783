/*
 * Declares read-only user group access: one group by integer id, or the full list as
 * UserGroupListResult.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;

public interface IUserGroupConnector
{
    Task<RemoteUserGroup> GetUserGroupByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<UserGroupListResult> GetUserGroupsAsync(CancellationToken cancellationToken = default);
}
