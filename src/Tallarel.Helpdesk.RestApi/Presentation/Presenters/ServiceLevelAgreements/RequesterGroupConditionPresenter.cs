/*
 * Converts a requester-group SLA condition into its REST form. It turns the id, condition type and
 * operator into strings and presents each group in the condition's values through the injected
 * user-group presenter.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class RequesterGroupConditionPresenter : IPresenter<RequestorGroupMetricCondition, MultipleConditionValues<UserGroup>>
    {
        private readonly IPresenter<Helpdesk.DomainModel.Users.UserGroup, RestModels.Resources.Users.UserGroup> _userGroupPresenter;

        public RequesterGroupConditionPresenter(IPresenter<Helpdesk.DomainModel.Users.UserGroup, RestModels.Resources.Users.UserGroup> userGroupPresenter)
        {
            _userGroupPresenter = userGroupPresenter;
        }

        public MultipleConditionValues<UserGroup> Present(RequestorGroupMetricCondition presentable)
        {
            // Argument holds one presented group per entry in presentable.Values, in that order.
            // ToList materializes it, so the DTO carries a fixed list. A condition with no groups
            // yields an empty list, and a null Values would make Select throw.
            var requesterGroupCondition = new MultipleConditionValues<UserGroup>
                                              {
                                                  Id = presentable.Id.ToString(),
                                                  Type = presentable.ConditionType.ToString(),
                                                  Operator = presentable.Operator.ToString(),
                                                  Argument = presentable.Values.Select(user => _userGroupPresenter.Present(user)).ToList()
                                              };

            return requesterGroupCondition;
        }
    }
}
