/*
 * Reads user groups from the remote groups module. GetGroup turns the path returned for a group
 * into a parent-linked chain and returns its last node. The other methods pass their calls
 * straight to the remote module.
 */
using System.Linq;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using System.Collections.Generic;
using System;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

public class NVisionGroupsService : INVisionGroupsService
{
    private readonly INVisionGroupsRemoteModule _groupsRemoteModule;
    
    public NVisionGroupsService(INVisionGroupsRemoteModule groupsRemoteModule)
    {
        _groupsRemoteModule = groupsRemoteModule;
    }
    
    /// <summary>
    /// Each path node is pushed with Parent set to the node pushed before it, and the final Peek
    /// returns the last path entry. For nodes [A, B, C] the result is C, whose Parent is B, whose
    /// Parent is A; A has no Parent. A null tree, null Nodes or an empty path gives null, which
    /// callers use as "group not found".
    /// </summary>
    public GroupWithParent GetGroup(string groupType, string groupId)
    {
        var tree = _groupsRemoteModule.GetUsersGroupPath(groupType, groupId);

        if(tree == null || tree.Nodes == null || !tree.Nodes.Any())
        {
            return null;
        }

        var stack = new Stack<GroupWithParent>();

        foreach (var group in tree.Nodes)
        {
            stack.Push(new GroupWithParent
            {
                GroupType = group.GroupType,
                GroupId = group.GroupId,
                Name = group.Name,
                HasChildren = group.HasChildren,
                IsDataNode = group.IsDataNode,
                Parent = stack.Any() ? stack.Peek() : null
            });
        }

        return stack.Peek();        
    }

    public GroupNode GetUsersGroupNodes(String groupType, String groupId)
    {
        return _groupsRemoteModule.GetUsersGroupNodes(groupType, groupId);
    }

    public GroupsContainer GetUsersGroupPath(string groupType, string groupId)
    {
        return _groupsRemoteModule.GetUsersGroupPath(groupType,groupId);
    }

    public GroupNode GetUsersGroupsTreeRoot()
    {
        return _groupsRemoteModule.GetUsersGroupsTreeRoot();
    }

    public GroupNodeWithParent[] SearchGroups(string name)
    {
        return _groupsRemoteModule.SearchUsersGroups(name);
    }
}
