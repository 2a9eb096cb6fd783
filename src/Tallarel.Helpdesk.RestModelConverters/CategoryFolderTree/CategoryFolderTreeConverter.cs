/*
 * Maps a list of category/folder tree moves from the REST model into updater objects, copying
 * order, id and parent id one to one and translating the node type enum.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Vision.Web.PropertyUpdater;
using CategoryFolderTreeType = Tallarel.Helpdesk.CategoryFolders.CategoryFolderTreeType;

namespace Tallarel.Helpdesk.RestModelConverters.CategoryFolderTree
{
    public class CategoryFolderTreeConverter : IRestModelConverter<List<CategoryFolderTreeUpdate>, List<CategoryFolderTreeUpdater>>
    {
        public List<CategoryFolderTreeUpdater> Convert(List<CategoryFolderTreeUpdate> restModel)
        {
            var updaters = new List<CategoryFolderTreeUpdater>();
            // Output keeps input order and length; an empty list gives an empty list, and a null
            // list throws when enumerated.
            foreach (var update in restModel)
            {
                updaters.Add(new CategoryFolderTreeUpdater
                {
                    Order = update.Order,
                    Id = update.Id,
                    ParentId = update.ParentId,
                    Type = ConvertType(update.Type)
                });
            }
            return updaters;
        }

        /// <summary>
        /// Only Folder maps to Folder; every other value, including any undefined one, becomes
        /// Category.
        /// </summary>
        private CategoryFolderTreeType ConvertType(RestModels.Update.CategoryFolderTreeType type)
        {
            switch (type)
            {
                case RestModels.Update.CategoryFolderTreeType.Folder:
                    return CategoryFolderTreeType.Folder;
                default:
                    return CategoryFolderTreeType.Category;
            }
        }
    }
}
