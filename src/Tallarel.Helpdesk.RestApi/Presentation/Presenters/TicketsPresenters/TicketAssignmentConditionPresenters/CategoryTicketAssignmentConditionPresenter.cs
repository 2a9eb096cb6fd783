/*
 * Turns a category-based ticket assignment condition into its REST get model by passing each of
 * its categories through an injected category presenter. It accepts the general condition type so
 * it can sit behind the shared presenter interface, but handles only the category subtype.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketAssignmentConditionPresenters
{
    public class CategoryTicketAssignmentConditionPresenter : IPresenter<TicketAssignmentCondition, BaseTicketAssignmentConditionGetModel>
    {
        private readonly IPresenter<Category, RestModels.Resources.Categories.Category> _categoryPresenter;

        public CategoryTicketAssignmentConditionPresenter(
            IPresenter<Category, RestModels.Resources.Categories.Category> categoryPresenter)
        {
            _categoryPresenter = categoryPresenter;
        }

        public BaseTicketAssignmentConditionGetModel Present(TicketAssignmentCondition presentable)
        {
            // The as-cast yields null for any other condition subtype or a null input, and both
            // fall through to the exception below.
            var categoryCondition = presentable as CategoryTicketAssignmentCondition;
            if (categoryCondition != null)
            {
                // An empty category collection gives an empty Arguments list, not null, because
                // ToList and Select keep the count.
                return new CategoryTicketAssignmentConditionGetModel()
                {
                    Arguments = categoryCondition.Categories.ToList().Select(x => _categoryPresenter.Present(x)).ToList()
                };
            }

            throw new Exception("Incorrect argument type during service point condition present");
        }
    }
}
