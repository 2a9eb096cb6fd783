/*
 * Maps the domain view of a unified application used in a group to its REST model. Most fields are
 * copied one to one, with some renamed. The category is built inline from its id and name, and the
 * icon flag is derived from whether an icon hash exists.
 */
using Tallarel.BusinessView.RestModels.Resources.Categories;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.GroupsPresenters
{
    public class UnifiedApplicationsForGroupPresenter : IPresenter<UnifiedApplicationsForGroup, UnifiedApplications.RestModel.UnifiedApplicationsForGroup>
    {
        private readonly IPresenter<DomainModel.Categories.Category, RestModels.Resources.Categories.Category> _categoryPresenter;

        public UnifiedApplicationsForGroupPresenter(IPresenter<DomainModel.Categories.Category,
            RestModels.Resources.Categories.Category> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        /// <summary>
        /// Two fields are renamed: TimeOfUse becomes ActivityTime and ProductivityLevel becomes
        /// ProductivityType. ApplicationType and the productivity level are copied as they are,
        /// with no sub-presenter involved.
        /// </summary>
        public UnifiedApplications.RestModel.UnifiedApplicationsForGroup Present(UnifiedApplicationsForGroup presentable)
        {
            // A missing category stays null. Otherwise the id is turned into a string with
            // ToString, so the REST category carries a string id. HasIcon is true exactly when
            // IconHash is non-null; a null hash gives false.
            return new UnifiedApplications.RestModel.UnifiedApplicationsForGroup
            {
                Id = presentable.Id,
                Category = presentable.Category == null
                    ? null
                    : new Category
                    {
                        Id = presentable.Category.Id.ToString(),
                        Name = presentable.Category.Name
                    },
                Name = presentable.Name,
                ApplicationType = presentable.ApplicationType,
                IsExceptionInGroup = presentable.IsExceptionInGroup,
                ActivityTime = presentable.TimeOfUse,
                ProductivityType = presentable.ProductivityLevel,
                IsExceptionByOtherMembers = presentable.IsExceptionByOtherMembers,
                HasIcon = presentable.IconHash != null
            };
        }
    }
}
