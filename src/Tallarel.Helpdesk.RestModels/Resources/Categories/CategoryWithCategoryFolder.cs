/*
 * A category with its form, plus the folder it sits in, which may be null.
 */
using Tallarel.Helpdesk.RestModels.Resources.CategoryFolders;

namespace Tallarel.Helpdesk.RestModels.Resources.Categories
{
    public class CategoryWithCategoryFolder : CategoryWithCustomForm
    {
        public CategoryFolder CategoryFolder { get; set; }
    }
}
