/*
 * Maps a daily activity summary for one unified application to a grid row. Productivity, id,
 * names, icon flag and category come from the nested Application, and the total time comes from
 * the nullable Duration.
 */
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.Resources.Categories;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Applications;

public class UnifiedApplicationUsageDailyPresenter : IPresenter<DomainModel.UnifiedApplicationActivitySummary, ApplicationGridViewModel>
{
    private readonly IPresenter<DomainModel.Categories.Category, Category> _categoryPresenter;
    private readonly IPresenter<DomainModel.UnifiedApplicationType, ApplicationType> _applicationTypePresenter;

    public UnifiedApplicationUsageDailyPresenter(IPresenter<DomainModel.Categories.Category, Category> categoryPresenter,
        IPresenter<DomainModel.UnifiedApplicationType, ApplicationType> applicationTypePresenter)
    {
        _categoryPresenter = categoryPresenter;
        _applicationTypePresenter = applicationTypePresenter;
    }

    public ApplicationGridViewModel Present(DomainModel.UnifiedApplicationActivitySummary presentable)
    {
        // Only a null Duration leaves Activity null; a Duration of 0 still yields an entry with
        // TotalTime 0. The category is built inline, so an Id of 7 becomes "7". Only
        // ApplicationType goes through an injected presenter. Application must be non-null.
        return new ApplicationGridViewModel
        {
            Activity = presentable.Duration != null ? new ApplicationGridActivityData
            {
                TotalTime = presentable.Duration.Value,
            } : null,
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
