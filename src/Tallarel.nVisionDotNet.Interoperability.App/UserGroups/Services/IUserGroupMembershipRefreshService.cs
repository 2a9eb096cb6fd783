namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Services;

/// <summary>
///     Service for synchronizing user group memberships from the source data to the local store.
/// </summary>
public interface IUserGroupMembershipRefreshService
{
    /// <summary>
    ///     Synchronizes user group memberships between user and group sources.
    /// </summary>
    /// <param name="userId">Optional user identifier to target specific user's memberships</param>
    /// <param name="groupId">Optional group identifier to target specific group's memberships</param>
    Task SyncUserGroupMembershipsAsync(int? userId = null, int? groupId = null);
}
