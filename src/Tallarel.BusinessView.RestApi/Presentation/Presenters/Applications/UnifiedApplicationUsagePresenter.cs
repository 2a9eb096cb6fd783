/*
 * Maps a unified application usage total to a grid row. Identity, naming, productivity, icon and
 * category come from the nested Application, and the time comes from Duration.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Categories;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Applications;

public class UnifiedApplicationUsagePresenter : IPresenter<UnifiedApplicationUsage, ApplicationGridViewModel>
{
    private readonly IPresenter<DomainModel.Categories.Category, Category> _categoryPresenter;
    private readonly IPresenter<UnifiedApplicationType, ApplicationType> _applicationTypePresenter;

    public UnifiedApplicationUsagePresenter(
        IPresenter<DomainModel.Categories.Category, Category> categoryPresenter,
        IPresenter<UnifiedApplicationType, ApplicationType> applicationTypePresenter)
    {
        _categoryPresenter = categoryPresenter;
        _applicationTypePresenter = applicationTypePresenter;
    }

    /// <summary>
    /// A Duration equal to 0 leaves Activity null, so an application with no time shows no activity
    /// block; any other value, such as 120, gives TotalTime 120. The category is copied inline with
    /// its Id as a string. ApplicationType uses the injected presenter.
    /// </summary>
    public ApplicationGridViewModel Present(UnifiedApplicationUsage presentable)
    {
        return new ApplicationGridViewModel
        {
            Activity = presentable.Duration == 0 ? null : new ApplicationGridActivityData
            {
                TotalTime = presentable.Duration,
            },
            ProductivityType = presentable.Application.Productivity,
            Id = presentable.Application.Id,
            Category = presentable.Application.Category == null ? null : new Category()
            {
                Id = presentable.Application.Category.Id.ToString(),
                Name = presentable.Application.Category.Name,
            },
            ApplicationType = _applicationTypePresenter.Present(presentable.Application.ApplicationType),
            FriendlyName = presentable.Application.FriendlyName,
            OriginalName = presentable.Application.OriginalName,
            HasIcon = presentable.Application.HasIcon
        };
    }
}
