/*
 * Defines a stored folder entity that nests subfolders and holds categories, and a tree type with
 * recursive helpers that find and count leaf nodes. A node is a leaf when its Leaf flag is set,
 * not when it has no children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.CategoryFolder
{
    public class CategoryFolder : IEntity<Guid>
    {
        /// <summary>
        /// A new folder starts not deleted, with Order 0. Its collections and Parent are left null.
        /// </summary>
        public CategoryFolder()
        {
            Id = Guid.NewGuid();
            Deleted = false;
            Order = 0;
        }

        public virtual ICollection<Category> Categories { get; set; }

        public virtual ICollection<CategoryFolder> CategoryFolders { get; set; }

        public bool Deleted { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }

        public virtual CategoryFolder Parent { get; set; }
    }

    public class CategoryFolderTree
    {
        public CategoryFolderTree()
        {
        }

        public List<CategoryFolderTree> Children { get; set; }

        public CustomFieldForms.CustomFieldForm CustomFieldForm { get; set; }

        public bool? Default { get; set; }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Order { get; set; }

        public bool Leaf { get; set; }
    }

    public static class CategoryFolderTreeExtension
    {
        /// <summary>
        /// Returns true if any descendant has the Leaf flag set. The node itself is not checked, so
        /// a leaf with null Children gives false. Example: root → folder → leaf gives true.
        /// </summary>
        public static bool HasLeafs(this CategoryFolderTree tree)
        {
            if (tree.Children == null)
            {
                return false;
            }

            return tree.Children.Any(child => child.Leaf || HasLeafs(child));
        }

        /// <summary>
        /// A node flagged Leaf counts as 1, and its children are not visited. Otherwise its
        /// children's counts are summed. Example: a root with children [leaf, folder holding two
        /// leaves] gives 1 + 2 = 3.
        /// </summary>
        public static int LeafCount(this CategoryFolderTree tree)
        {
            if (tree.Leaf)
            {
                return 1;
            }

            var children = tree.Children;
            if (children == null)
            {
                return 0;
            }

            return children.Sum(child => LeafCount(child));
        }

        /// <summary>
        /// A null sequence gives 0. Otherwise the counts of its top-level nodes are summed.
        /// </summary>
        public static int LeafCount(this IEnumerable<CategoryFolderTree> tree)
        {
            if (tree == null)
            {
                return 0;
            }

            return tree.Sum(child => LeafCount(child));
        }
    }
}
