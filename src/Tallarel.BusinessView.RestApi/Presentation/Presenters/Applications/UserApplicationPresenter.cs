/*
 * Builds the REST view of one application's usage for a user, including the groups that hold
 * activity exceptions for that application. Groups go through ToSimpleRest and the application
 * type goes through the injected presenter. The category is built inline, and the remaining fields
 * are copied from the usage record or its application.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.Domain.Model.Users.Group.Rest;
using Tallarel.BusinessView.RestModels.Resources;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.RestModels.User;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category = Tallarel.BusinessView.RestModels.Resources.Categories.Category;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.Applications
{
    public class UserApplicationPresenter : IPresenter<UnifiedApplicationUsageWithExceptionsDetails, UserApplicationsWithExceptions>
    {
        private readonly IPresenter<UnifiedApplicationType, ApplicationType> _applicationTypePresenter;
        private readonly IPresenter<DomainModel.Categories.Category, Category> _categoryPresenter;

        public UserApplicationPresenter(
            IPresenter<DomainModel.Categories.Category, Category> categoryPresenter,
            IPresenter<UnifiedApplicationType, ApplicationType> applicationTypePresenter)
        {
            _categoryPresenter = categoryPresenter;
            _applicationTypePresenter = applicationTypePresenter;
        }

        /// <summary>
        /// There is no null check here, unlike in ApplicationPresenter, so presentable and its
        /// Application must both be non-null or a NullReferenceException follows.
        /// </summary>
        public UserApplicationsWithExceptions Present(UnifiedApplicationUsageWithExceptionsDetails presentable)
        {
            // Exception groups are sorted by group name before mapping, so groups named B and A
            // come out as A, B, and a null exception list gives an empty list, not null. A
            // Duration of 0 leaves Activity null, so an unused application has no activity block
            // rather than a zero total. Category is null when the application has none; otherwise
            // its Id is turned into a string and its Name is copied.
            return new UserApplicationsWithExceptions
            {
                ExceptionGroups = presentable.ActivityExceptions != null 
                    ? presentable.ActivityExceptions.OrderBy(exc => exc.Group.Name).Select(exc => exc.Group.ToSimpleRest()).ToList()
                    : new List<SimpleGroup>(),
                Activity = presentable.Duration == 0 ? null : new ActivityData { TotalTime = presentable.Duration },
                ProductivityType = presentable.Application.Productivity,
                Id = presentable.Application.Id,
                Category = presentable.Application.Category == null ? null : new Category
                {
                    Id = presentable.Application.Category.Id.ToString(),
                    Name = presentable.Application.Category.Name
                },
                ApplicationType = _applicationTypePresenter.Present(presentable.Application.ApplicationType), 
                Name = presentable.Application.FriendlyName, 
                OriginalName = presentable.Application.OriginalName, 
                HasIcon = presentable.Application.HasIcon
            };
        }
    }
}
