/*
 * Converts a requester SLA condition into its REST form. The id, condition type and operator
 * become strings, and each requesting user is presented through the injected user presenter into
 * the argument list.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class RequesterConditionPresenter : IPresenter<RequestorMetricCondition, MultipleConditionValues<User>>
    {
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        public RequesterConditionPresenter(IPresenter<Helpdesk.DomainModel.Users.User, HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public MultipleConditionValues<User> Present(RequestorMetricCondition presentable)
        {
            // Unlike the assignee condition presenter, this one adds the presented users to
            // Argument exactly as returned, with no AsUserExtended step. The list is built eagerly
            // in the order of presentable.Values.
            var assigneeCondition = new MultipleConditionValues<User>
            {
                Id = presentable.Id.ToString(),
                Type = presentable.ConditionType.ToString(),
                Operator = presentable.Operator.ToString(),
                Argument = presentable.Values.Select(user => _userPresenter.Present(user)).ToList()
            };

            return assigneeCondition; 
        }
    }
}
