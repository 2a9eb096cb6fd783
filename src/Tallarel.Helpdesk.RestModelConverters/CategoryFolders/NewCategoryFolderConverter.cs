/*
 * Creates a new unsaved category folder from the request, attaching an existing parent folder when
 * a parent id is given.
 */
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Helpdesk.RestModels.New;

namespace Tallarel.Helpdesk.RestModelConverters.CategoryFolders
{
    public class NewCategoryFolderConverter : IRestModelConverter<NewCategoryFolder, CategoryFolder>
    {
        private readonly ICategoryFolderRepository _categoryFolderRepository;

        public NewCategoryFolderConverter(ICategoryFolderRepository categoryFolderRepository)
        {
            _categoryFolderRepository = categoryFolderRepository;
        }

        public CategoryFolder Convert(NewCategoryFolder restModel)
        {
            var categoryFolder = new CategoryFolder
            {
                Name = restModel.Name

            };
            // Without a parent id the folder is returned as a root with no repository calls.
            if (restModel.ParentId == null)
            {
                return categoryFolder;
            }
            
            var parent = _categoryFolderRepository.Get(restModel.ParentId.Value);
            // Depth is checked against the parent before linking, so the folder is never returned
            // under a parent that fails the check.
            _categoryFolderRepository.ValidateDepth(parent);
            categoryFolder.Parent = parent;
            return categoryFolder;
        }
    }
}
