/*
 * Presents a category with its custom field form, approval template and category folder. It builds
 * on the custom-form presenter chain and adds the folder through an injected folder presenter.
 */
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.RestModels.Resources.CategoryFolders;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryPresenters
{
    public class CategoryWithCategoryFolderPresenter : CategoryWithCustomFormPresenter<CategoryWithCategoryFolder>
    {
        private readonly IPresenter<DomainModel.CategoryFolder.CategoryFolder, RestModels.Resources.CategoryFolders.CategoryFolder> _categoryFolderPresenter;

        public CategoryWithCategoryFolderPresenter(
            IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormModelWithoutCategories> customFieldPresenter,
            IPresenter<DomainModel.CategoryFolder.CategoryFolder, RestModels.Resources.CategoryFolders.CategoryFolder> categoryFolderPresenter)
            : base(customFieldPresenter)
        {
            _categoryFolderPresenter = categoryFolderPresenter;
        }

        /// <summary>
        /// Overrides the last step of the chain. base.Present fills the base fields, the custom
        /// form and the approval template first, and then the folder is added to that same model.
        /// </summary>
        public override CategoryWithCategoryFolder Present(DomainModel.Category presentable)
        {
            var model = base.Present(presentable);

            // CategoryFolder is handed to the folder presenter as is, with no null check in this
            // method.
            model.CategoryFolder = _categoryFolderPresenter.Present(presentable.CategoryFolder);

            return model;
        }
    }
}
