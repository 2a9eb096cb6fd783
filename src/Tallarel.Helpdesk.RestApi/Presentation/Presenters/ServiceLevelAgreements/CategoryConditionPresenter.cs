/*
 * Converts a category SLA condition into its REST form. The id, condition type and operator are
 * rendered with ToString. Every category in the condition's values is presented through the
 * injected category presenter into the argument list.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;


namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class CategoryConditionPresenter : IPresenter<CategoryMetricCondition, MultipleConditionValues<Category>>
    {
        private readonly IPresenter<Helpdesk.DomainModel.Category, Category> _categoryPresenter;

        public CategoryConditionPresenter(IPresenter<Helpdesk.DomainModel.Category, Category> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        public MultipleConditionValues<Category> Present(CategoryMetricCondition presentable)
        {
            // Argument is built eagerly in the order of presentable.Values, with one presenter
            // call per category. Later additions to or removals from the domain collection do not
            // change the DTO's list. No values gives an empty list.
            var categoryCondition = new MultipleConditionValues<Category>
                                        {
                                            Id = presentable.Id.ToString(),
                                            Type = presentable.ConditionType.ToString(),
                                            Operator = presentable.Operator.ToString(),
                                            Argument = presentable.Values.Select(cat => _categoryPresenter.Present(cat)).ToList()
                                        };
            return categoryCondition;
        }
    }
}
