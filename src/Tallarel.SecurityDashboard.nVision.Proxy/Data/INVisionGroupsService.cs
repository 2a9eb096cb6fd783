/*
 * Service-level counterpart of INVisionGroupsRemoteModule with the same node, path and root calls.
 * It adds GetGroup, which returns a group with its parent chain, and names its search
 * SearchGroups.
 */
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public interface INVisionGroupsService
    {
        GroupWithParent GetGroup(string groupType, string groupId);

        GroupNode GetUsersGroupNodes(string groupType, string groupId);

        GroupsContainer GetUsersGroupPath(string groupType, string groupId);

        GroupNode GetUsersGroupsTreeRoot();

        GroupNodeWithParent[] SearchGroups(string name);
    }
}
