/*
 * Holds change requests for category folders: a partial update of a single folder, and a flat
 * placement record used to rearrange the folder tree.
 */
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Vision.Web.PropertyUpdater;
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.CategoryFolders;

public class CategoryFolderUpdater : IEntityUpdater<Guid, CategoryFolder>
{
    public Guid Id { get; set; }

    public PropertyUpdater<string> Name { get; set; }

    public PropertyUpdater<Guid?> ParentId { get; set; }
}

public class CategoryFolderTreeUpdater
{
    public Guid Id { get; set; }

    public Guid? ParentId { get; set; }

    /// <summary>
    /// Order and ParentId together place the entry among its siblings under that parent.
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// Tells whether Id refers to a folder or a category.
    /// </summary>
    public CategoryFolderTreeType Type { get; set; }
}
