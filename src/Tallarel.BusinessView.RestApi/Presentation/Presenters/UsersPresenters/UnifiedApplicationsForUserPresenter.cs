/*
 * Maps the same domain UnifiedApplicationsForGroup type to the user-facing REST model. It differs
 * from the group variant in two ways: the group exception flag is exposed as IsException, and no
 * other-members exception flag is carried.
 */
using Tallarel.BusinessView.RestModels.Resources.Categories;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.BusinessView.UnifiedApplications.RestModel;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters.UsersPresenters
{
    public class UnifiedApplicationsForUserPresenter : IPresenter<UnifiedApplications.Domain.UnifiedApplicationsForGroup, UnifiedApplicationsForUser>
    {
        private readonly IPresenter<DomainModel.Categories.Category, RestModels.Resources.Categories.Category> _categoryPresenter;

        public UnifiedApplicationsForUserPresenter(IPresenter<DomainModel.Categories.Category,
            RestModels.Resources.Categories.Category> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        /// <summary>
        /// TimeOfUse becomes ActivityTime, ProductivityLevel becomes ProductivityType, and
        /// ApplicationType is copied without conversion.
        /// </summary>
        public UnifiedApplicationsForUser Present(UnifiedApplications.Domain.UnifiedApplicationsForGroup presentable)
        {
            // A null category maps to null. Otherwise only the id, as a string, and the name are
            // copied. HasIcon is true only when IconHash is non-null.
            return new UnifiedApplicationsForUser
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
                IsException = presentable.IsExceptionInGroup,
                ActivityTime = presentable.TimeOfUse,
                ProductivityType = presentable.ProductivityLevel,
                HasIcon = presentable.IconHash != null
            };
        }
    }
}
