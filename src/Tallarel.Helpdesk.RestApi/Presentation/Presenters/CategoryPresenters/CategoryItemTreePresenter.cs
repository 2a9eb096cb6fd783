/*
 * Recursively turns a category folder tree into REST tree items. A node with a null Children
 * collection becomes a plain leaf item. Any other node, including one with an empty collection,
 * becomes a folder item.
 */
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryPresenters
{
    public class CategoryItemTreePresenter : IPresenter<CategoryFolderTree, CategoryTreeItemBase>
    {
        public CategoryTreeItemBase Present(CategoryFolderTree presentable)
        {
            if (presentable.Children == null)
                return new CategoryTreeItem
                {
                    Id = presentable.Id,
                    Name = presentable.Name
                };

            // Children is a deferred Select, so the subtree is not presented until it is
            // enumerated, and it is presented again on each enumeration.
            return new CategoryFolderTreeItem
            {
                Id = presentable.Id,
                Name = presentable.Name,
                Children = presentable.Children
                    .Select(c => Present(c))
            };
        }
    }
}
