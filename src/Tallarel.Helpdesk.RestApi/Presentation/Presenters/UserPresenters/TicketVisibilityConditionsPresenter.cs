/*
 * Converts a user's ticket visibility settings into REST conditions. The settings keep their
 * quantifier. Each condition is dispatched on its runtime type, and its arguments go through the
 * injected group or category presenter. The class does not implement the presenter interface, so
 * callers use it directly.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category_REST = Tallarel.Helpdesk.RestModels.Resources.Categories.Category;
using UserCategoriesVisibilityCondition_REST = Tallarel.Helpdesk.RestModels.Resources.Users.UserCategoriesVisibilityCondition;
using UserGroup_REST = Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup;
using UserGroupVisibilityCondition_REST = Tallarel.Helpdesk.RestModels.Resources.Users.UserGroupVisibilityCondition;
using UserTicketVisibilityCondition_REST = Tallarel.Helpdesk.RestModels.Resources.Users.UserTicketVisibilityCondition;
using UserTicketVisibilityConditions_REST = Tallarel.Helpdesk.RestModels.Resources.Users.UserTicketVisibilityConditions;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.UserPresenters
{
    internal class TicketVisibilityConditionsPresenter
    {
        private readonly IPresenter<UserGroup, UserGroup_REST> _userGroupPresenter;
        private readonly IPresenter<Category, Category_REST> _categoriesPresenter;

        public TicketVisibilityConditionsPresenter(IPresenter<UserGroup, UserGroup_REST> userGroupPresenter,
            IPresenter<Category, Category_REST> categoriesPresenter)
        {
            _userGroupPresenter = userGroupPresenter;
            _categoriesPresenter = categoriesPresenter;
        }

        public UserTicketVisibilityConditions_REST Present(TicketVisibilitySettings presentable)
        {
            // Conditions is materialized with ToList before mapping. Each condition yields exactly
            // one element, so the array has the same length and order as the settings' conditions.
            return new UserTicketVisibilityConditions_REST()
            {
                Quantifier = presentable.Quantifier,
                Conditions = presentable.Conditions
                    .ToList()
                    .Select((c) => PresentUserTicketVisibilityCondition(c))
                    .ToArray()
            };
        }

        /// <summary>
        /// Checks the two known condition types in order: requester group first, then category.
        /// Both copy the operator and present each argument through the matching injected
        /// presenter.
        /// </summary>
        protected UserTicketVisibilityCondition_REST PresentUserTicketVisibilityCondition(TicketVisibilityCondition condition)
        {
            if (condition is TicketRequesterGroupVisibilityCondition)
            {
                TicketRequesterGroupVisibilityCondition groupPresentable = (TicketRequesterGroupVisibilityCondition)condition;
                // Each user group in the condition becomes one REST group, in the same order,
                // through the group presenter.
                return new UserGroupVisibilityCondition_REST()
                {
                    Operator = groupPresentable.Operator,
                    Arguments = groupPresentable.Groups
                        .Select((g) => _userGroupPresenter.Present(g))
                        .ToArray(),
                };
            }

            if (condition is TicketCategoryVisibilityCondition)
            {
                TicketCategoryVisibilityCondition categoryPresentable = (TicketCategoryVisibilityCondition)condition;
                // Each category becomes one REST category through the category presenter. The
                // operator is carried over unchanged.
                return new UserCategoriesVisibilityCondition_REST()
                {
                    Operator = categoryPresentable.Operator,
                    Arguments = categoryPresentable.Categories
                        .Select(cat => _categoriesPresenter.Present(cat))
                        .ToArray(),
                };
            }

            // Any other condition type yields null, which leaves a null entry in the Conditions
            // array rather than removing it.
            return null;
        }
    }
}
