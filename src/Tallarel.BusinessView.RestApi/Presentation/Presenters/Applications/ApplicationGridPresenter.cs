/*
 * Turns an ApplicationGridModel into a grid row view model. Category and application type go
 * through the injected presenters; the other fields are copied directly.
 */
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Applications;

public class ApplicationGridPresenter : IPresenter<ApplicationGridModel, ApplicationGridViewModel>
{
    private readonly IPresenter<Category, RestModels.Resources.Categories.Category> _categoryPresenter;
    private readonly IPresenter<DomainModel.UnifiedApplicationType, ApplicationType> _applicationTypePresenter;

    public ApplicationGridPresenter(
        IPresenter<Category, RestModels.Resources.Categories.Category> categoryPresenter,
        IPresenter<DomainModel.UnifiedApplicationType, ApplicationType> applicationTypePresenter)
    {
        _categoryPresenter = categoryPresenter;
        _applicationTypePresenter = applicationTypePresenter;
    }

    public ApplicationGridViewModel Present(ApplicationGridModel presentable)
    {
        // Activity is built only when ActivitySum is non-null, so a sum of 0 still gives an
        // activity entry with TotalTime 0. A null category is never passed to the category
        // presenter; it stays null on the row. HasIcon is not assigned here, so it keeps its
        // default value.
        ApplicationGridViewModel result = new()
        {
            ProductivityType = presentable.ProductivityType,
            Activity = presentable.ActivitySum != null ? new ApplicationGridActivityData { TotalTime = (long?)presentable.ActivitySum } : null,
            Id = presentable.Id,
            Category = presentable.Category is null ? null : _categoryPresenter.Present(presentable.Category),
            ApplicationType = _applicationTypePresenter.Present(presentable.ApplicationType),
            FriendlyName = presentable.FriendlyName,
            OriginalName = presentable.OriginalName
        };

        return result;
    }
}
