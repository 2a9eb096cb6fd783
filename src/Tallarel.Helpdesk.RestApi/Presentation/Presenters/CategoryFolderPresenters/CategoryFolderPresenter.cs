/*
 * Converts a domain category folder into its REST resource, copying order, deleted flag, name and
 * id, and presenting the parent chain by recursion. The public Present maps null input to null and
 * starts at level 0. The private overload adds one level per parent and stops once the configured
 * MaxDepth is passed.
 */
using Tallarel.Helpdesk.CategoryFolders.Config;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryFolderPresenters
{
    public class CategoryFolderPresenter : IPresenter<CategoryFolder, RestModels.Resources.CategoryFolders.CategoryFolder>
    {
        private readonly ICategoryFoldersConfig _config;

        public CategoryFolderPresenter(ICategoryFoldersConfig config)
        {
            _config = config;
        }

        public RestModels.Resources.CategoryFolders.CategoryFolder Present(CategoryFolder presentable)
        {
            return presentable != null ? Present(presentable, 0) : null;
        }

        private RestModels.Resources.CategoryFolders.CategoryFolder Present(CategoryFolder presentable, int level)
        {
            // Levels 0 through MaxDepth are presented. With MaxDepth 2, the folder, its parent and
            // its grandparent appear, and the great-grandparent's slot becomes null, which cuts
            // the chain there.
            if (level >= _config.MaxDepth + 1)
            {
                return null;
            }

            return new RestModels.Resources.CategoryFolders.CategoryFolder
            {
                Order = presentable.Order,
                Deleted = presentable.Deleted,
                Name = presentable.Name,
                Id = presentable.Id,
                Parent = presentable.Parent == null ? null : Present(presentable.Parent, level + 1)
            };
        }
    }
}
