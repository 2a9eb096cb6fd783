/*
 * Remote group queries keyed by a groupType and groupId pair: child nodes, path, tree root, and
 * search by name.
 */
namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public interface INVisionGroupsRemoteModule
    {
        GroupNode GetUsersGroupNodes(string groupType, string groupId);

        GroupsContainer GetUsersGroupPath(string groupType, string groupId);

        GroupNode GetUsersGroupsTreeRoot();

        GroupNodeWithParent[] SearchUsersGroups(string name);
    }
}
