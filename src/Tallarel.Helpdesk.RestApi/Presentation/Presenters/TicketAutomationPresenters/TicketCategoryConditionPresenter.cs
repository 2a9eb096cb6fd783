/*
 * Presents a category condition by copying its operator and converting its category with the
 * injected category presenter into a category with its folder. It has the same shape as the
 * category-changed presenter, differing only in the operator type.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Category = Tallarel.Helpdesk.DomainModel.Category;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    /// <summary>
    /// Fixes the generic condition shape to a default is-operator and a category-with-folder
    /// argument; it adds no members of its own.
    /// </summary>
    public class CategoryConditionRest : ConditionWithArgument<DefaultOperatorIs, CategoryWithCategoryFolder>
    {
    }

    public class TicketCategoryConditionPresenter : ATicketConditionPresenter<CategoryCondition, CategoryConditionRest>
    {
        private readonly IPresenter<Category, CategoryWithCategoryFolder> _categoryPresenter;

        public TicketCategoryConditionPresenter(IPresenter<Category, CategoryWithCategoryFolder> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        public override CategoryConditionRest Present(CategoryCondition condition)
        {
            var rest = base.Present(condition);
            rest.Operator = condition.Operator;
            // A null category gives a null argument and the category presenter is not called;
            // otherwise one category goes through it.
            rest.Argument = condition.Argument != null ? _categoryPresenter.Present(condition.Argument) : null;
            return rest;
        }
    }
}
