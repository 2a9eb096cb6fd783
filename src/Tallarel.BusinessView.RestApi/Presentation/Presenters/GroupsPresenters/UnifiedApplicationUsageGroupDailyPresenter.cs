/*
 * Maps one application's daily usage within a group to the group-scoped REST model. It combines
 * the application's identity, category, productivity and icon data with the group exception flags
 * and the day's activity time.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.UnifiedApplications.RestModel;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.GroupsPresenters;

public class UnifiedApplicationUsageGroupDailyPresenter : IPresenter<UnifiedApplicationUsageGroupDaily, UnifiedApplicationsForGroup>
{
    private readonly IPresenter<Category, RestModels.Resources.Categories.Category> _categoryPresenter;

    public UnifiedApplicationUsageGroupDailyPresenter(IPresenter<Category, RestModels.Resources.Categories.Category> categoryPresenter)
    {
        _categoryPresenter = categoryPresenter;
    }

    public UnifiedApplicationsForGroup Present(UnifiedApplicationUsageGroupDaily presentable)
    {
        // The nullable IsExceptionInGroup source feeds two fields. When it is set, its value
        // becomes ExceptionGroupId and IsExceptionInGroup is true; when it is null, they are null
        // and false. The category is copied inline with its Id as a string, and ApplicationType is
        // passed through without conversion.
        return new UnifiedApplicationsForGroup()
        {
            Id = presentable.Application.Id,
            Category = presentable.Application.Category == null ? null : new RestModels.Resources.Categories.Category()
            {
                Id = presentable.Application.Category.Id.ToString(),
                Name = presentable.Application.Category.Name,
            },
            Name = presentable.Application.FriendlyName,
            ApplicationType = presentable.Application.ApplicationType,
            ExceptionGroupId = presentable.Application.IsExceptionInGroup,
            IsExceptionInGroup = presentable.Application.IsExceptionInGroup.HasValue,
            ActivityTime = presentable.Duration,
            ProductivityType = presentable.Application.Productivity,
            IsExceptionByOtherMembers = presentable.Application.IsExceptionByOtherMembers,
            HasIcon = presentable.Application.HasIcon
        };
    }
}
