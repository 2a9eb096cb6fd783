/*
 * Folder node of the category tree; Children may hold folders or categories, so nesting can go to
 * any depth, and Type reports Folder.
 */
using System.Collections.Generic;

namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk
{
    public class CategoryFolderTreeItem : CategoryTreeItemBase
    {
        public IEnumerable<CategoryTreeItemBase> Children { get; set; }
        public override string Type => "Folder";
    }
}
