/*
 * Converts one category tree item into a REST filter, recursing through folders. A folder becomes
 * a FilterFolder whose Items are filled by calling Present on each child in Order sequence, so
 * nested folders are built depth-first. Any other item is treated as a leaf, and its Filter goes
 * to the injected user filter presenter.
 */
using System.Linq;
using Tallarel.Helpdesk.Application.Categories;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    public class CategoriesTreePresenter : IPresenter<CategoriesTreeItemBase, Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter>
    {
        private readonly IPresenter<Tallarel.Helpdesk.DomainModel.CustomFiltering.Filter, Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter> _userFilterPresenter;

        public CategoriesTreePresenter(IPresenter<Tallarel.Helpdesk.DomainModel.CustomFiltering.Filter, Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter> userFilterPresenter)
        {
            _userFilterPresenter = userFilterPresenter;
        }

        public Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter Present(
            CategoriesTreeItemBase presentable)
        {
            if (presentable is CategoriesFolderTreeItem folder)
            {
                var childItems = folder.ChildItems.OrderBy(i => i.Order);
                // The folder's id fills both Id and, as a string, Value, and FilterType is the
                // fixed text CategoryFolder.
                var filterFolder = new FilterFolder
                {
                    Id = folder.CategoryFolder.Id,
                    FilterType = "CategoryFolder",
                    Value = folder.CategoryFolder.Id.ToString(),
                    Label = folder.CategoryFolder.Name
                };

                foreach (var child in childItems)
                {
                    // The recursion has no depth limit. A folder with no children adds nothing to
                    // Items.
                    filterFolder.Items.Add(Present(child));
                }

                return filterFolder;
            }

            // A non-folder item is cast to CategoryTreeItem and its Filter to the domain Filter
            // type. An item of any other subtype makes the cast throw InvalidCastException.
            return _userFilterPresenter.Present((Tallarel.Helpdesk.DomainModel.CustomFiltering.Filter)((CategoryTreeItem)presentable).Filter);
        }
    }
}
