/*
 * Maps a domain category folder tree to its REST form recursively, presenting each node's custom
 * field form through the injected presenter. Present handles the root without a depth check. The
 * root's children and everything below them go through PresentChildren, which tracks depth
 * starting at 1 and stops past the configured folder levels plus one. A node whose Children is
 * null gets null Children in the output rather than an empty list.
 */
using System.Linq;
using Tallarel.Helpdesk.CategoryFolders.Config;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryPresenters
{
    public class CategoryFolderTreePresenter :
        IPresenter<CategoryFolderTree, global::Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryFolderTree>
    {
        /// <summary>
        /// Supplies MaxDepth, which is read on every PresentChildren call.
        /// </summary>
        private readonly ICategoryFoldersConfig _config;
        private readonly IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormModelWithoutCategories> _customFieldFormPresenter;

        public CategoryFolderTreePresenter(
            ICategoryFoldersConfig config,
            IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormModelWithoutCategories> customFieldFormPresenter)
        {
            _config = config;
            _customFieldFormPresenter = customFieldFormPresenter;
        }

        /// <summary>
        /// Maps the root's own fields here; its direct children enter the recursion at depth 1.
        /// </summary>
        public global::Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryFolderTree
            Present(CategoryFolderTree presentable)
        {
            return new global::Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryFolderTree
            {
                Order = presentable.Order,
                Id = presentable.Id,
                Name = presentable.Name,
                Description = presentable.Description,
                Default = presentable.Default,
                CustomFieldForm = presentable.CustomFieldForm == null
                    ? null
                    : _customFieldFormPresenter.Present(presentable.CustomFieldForm),
                Children = presentable.Children?.Select(x => PresentChildren(x, 1)).ToList()
            };
        }

        /// <summary>
        /// With MaxDepth 2, nodes at depths 1 to 3 are presented. A node at depth 4 returns null,
        /// and its own subtree is never visited.
        /// </summary>
        private global::Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryFolderTree
            PresentChildren(CategoryFolderTree presentable, int depth)
        {
            // The max depth is the configured number of folder levels plus another level of categories.
            if (depth > _config.MaxDepth + 1)
            {
                // The null stays in the parent's Children list as an entry, because Select does
                // not drop it.
                return null;
            }

            return new global::Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryFolderTree
            {
                Order = presentable.Order,
                Id = presentable.Id,
                Name = presentable.Name,
                Description = presentable.Description,
                Default = presentable.Default,
                CustomFieldForm = presentable.CustomFieldForm == null
                    ? null
                    : _customFieldFormPresenter.Present(presentable.CustomFieldForm),
                Children = presentable.Children?.Select(x => PresentChildren(x, depth + 1)).ToList()
            };
        }
    }
}
