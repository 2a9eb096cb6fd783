/*
 * Turns a domain category into its full REST form. The base presenter builds the DTO first, using
 * the injected custom-field-form presenter. This class then copies the two restriction flags and
 * maps each list of groups that may see tickets or articles through the user-group presenter. Each
 * group list is handled on its own, so either one can be missing.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryPresenters
{
    public class CategoryFullRestPresenter : CategoryWithCustomFormPresenter<CategoryFullRest>
    {
        /// <summary>
        /// Maps each domain user group into its REST form for both visibility lists.
        /// </summary>
        private readonly IPresenter<DomainModel.Users.UserGroup, RestModels.Resources.Users.UserGroup> _userGroupPresenter;

        public CategoryFullRestPresenter(
            IPresenter<DomainModel.CustomFieldForms.CustomFieldForm, CustomFieldFormModelWithoutCategories> customFieldPresenter,
            IPresenter<DomainModel.Users.UserGroup, RestModels.Resources.Users.UserGroup> userGroupPresenter) : base(customFieldPresenter)
        {
            _userGroupPresenter = userGroupPresenter;
        }

        public override CategoryFullRest Present(DomainModel.Category presentable)
        {
            // The base presenter must run first because it creates the DTO instance that the lines
            // below fill in.
            var dto = base.Present(presentable);
            dto.RestrictedVisibilityForTickets = presentable.RestrictedVisibilityForTickets;
            var ticketVisible = presentable.TicketCategoryVisibleForGroups;
            // When the domain list is null, this method does not assign the property, so it keeps
            // whatever value the base presenter gave it. The mapped array keeps the groups in
            // their domain order.
            if (ticketVisible != null)
                dto.TicketCategoryVisibleForGroups = ticketVisible.Select(g => _userGroupPresenter.Present(g)).ToArray();
            dto.RestrictedVisibilityForArticles = presentable.RestrictedVisibilityForArticles;
            var articleVisible = presentable.ArticleCategoryVisibleForGroups;
            // The same null rule applies here as for the ticket list.
            if (articleVisible != null)
                dto.ArticleCategoryVisibleForGroups = articleVisible.Select(g => _userGroupPresenter.Present(g)).ToArray();
            return dto;
        }
    }
}
