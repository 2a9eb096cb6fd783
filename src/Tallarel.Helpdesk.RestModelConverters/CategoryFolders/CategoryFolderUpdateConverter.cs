/*
 * Builds a folder updater that always carries the id, and carries the name and parent id only when
 * the request marks them as needing an update.
 */
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.RestModelConverters.CategoryFolders
{
    public class CategoryFolderUpdateConverter : IRestModelConverter<CategoryFolderUpdate, CategoryFolderUpdater>
    {
        public CategoryFolderUpdater Convert(CategoryFolderUpdate restModel)
        {
            var updater = new CategoryFolderUpdater
            {
                Id = restModel.Id 
            };

            // Unflagged fields are never assigned, so the updater keeps its own defaults for them.
            if (restModel.Name.NeedsUpdate)
            {
                updater.Name = restModel.Name;
            }
            if (restModel.ParentId.NeedsUpdate)
            {
                updater.ParentId =restModel.ParentId.NewValue;
            }
            return updater;
        }
    }
}
