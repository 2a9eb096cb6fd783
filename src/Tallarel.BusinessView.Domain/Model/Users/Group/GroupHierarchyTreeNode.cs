/*
 * Tree node holding a value, its depth level and a set of child nodes. AddChild refuses a node
 * already present. GetAllNodes walks the tree breadth first from the node it is called on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Domain.Model.Users.Group
{
    public class GroupHierarchyTreeNode<T>
    {
        private readonly HashSet<GroupHierarchyTreeNode<T>> _nodes;

        public GroupHierarchyTreeNode(T root, int level)
        {
            Root = root;
            _nodes = new HashSet<GroupHierarchyTreeNode<T>>();
            Level = level;
        }

        public int Level { get; }

        public T Root { get; }

        public void AddChild(GroupHierarchyTreeNode<T> child)
        {
            // Duplicates are judged by HashSet equality. The class does not override Equals, so
            // this is reference equality: the same node object is rejected, but a separate node
            // with the same Root is accepted.
            Core.Domain.Require.IsFalse<ArgumentException<T>>(_nodes.Contains(child),
                () => new ArgumentException<T>("Can't add node more then once!", ExceptionType.Undefined));

            _nodes.Add(child);
        }

        /// <summary>
        /// The result lists this node first, then its children, then their children, level by
        /// level. Order among siblings follows HashSet enumeration, so it is not insertion order.
        /// </summary>
        public List<GroupHierarchyTreeNode<T>> GetAllNodes()
        {
            Queue<GroupHierarchyTreeNode<T>> queue = new Queue<GroupHierarchyTreeNode<T>>();
            queue.Enqueue(this);
            List<GroupHierarchyTreeNode<T>> result = new List<GroupHierarchyTreeNode<T>>();
            while (queue.Any())
            {
                var node = queue.Dequeue();
                result.Add(node);
                node.GetChildrens().ForEach(c => queue.Enqueue(c));
            }

            return result;
        }

        public List<GroupHierarchyTreeNode<T>> GetChildrens()
            => _nodes.ToList();
    }
}
