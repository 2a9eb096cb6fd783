/*
 * Adds a category's custom field form and approval template on top of the base category mapping.
 * The generic abstract class is the middle layer that other presenters extend with further fields.
 * The concrete class fixes the model type to CategoryWithCustomForm.
 */
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.RestModels.Approval;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryPresenters
{
    public abstract class CategoryWithCustomFormPresenter<TCategoryWithCustomForm> : CategoryPresenter<TCategoryWithCustomForm>
        where TCategoryWithCustomForm : CategoryWithCustomForm, new()
    {
        private readonly IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormModelWithoutCategories> _customFieldPresenter;

        protected CategoryWithCustomFormPresenter(IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormModelWithoutCategories> customFieldPresenter)
        {
            _customFieldPresenter = customFieldPresenter;
        }

        /// <summary>
        /// CategoryPresenter fills the base fields first, so this override only sets the two extra
        /// properties on the model it returns.
        /// </summary>
        public override TCategoryWithCustomForm Present(DomainModel.Category presentable)
        {
            var model = base.Present(presentable);

            // The form is mapped by the injected presenter and the approval template by
            // ToRestWithPositions, both read straight from the domain category.
            model.CustomFieldForm = _customFieldPresenter.Present(presentable.CustomFieldForm);
            model.ApprovalTemplate = presentable.ApprovalTemplate.ToRestWithPositions();

            return model;
        }
    }

    public class CategoryWithCustomFormPresenter : CategoryWithCustomFormPresenter<CategoryWithCustomForm>
    {
        public CategoryWithCustomFormPresenter(
            IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormModelWithoutCategories> customFieldPresenter
            ) : base(customFieldPresenter)
        {
        }
    }
}
