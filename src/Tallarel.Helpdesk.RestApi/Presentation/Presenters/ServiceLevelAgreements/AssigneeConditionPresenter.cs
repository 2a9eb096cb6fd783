/*
 * Converts an assignee SLA condition into its REST form. The id, condition type and operator
 * become strings. Each assigned user is run through the injected user presenter and then
 * AsUserExtended before it is added to the argument list.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class AssigneeConditionPresenter : IPresenter<AssigneeMetricCondition, MultipleConditionValues<User>>
    {
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        public AssigneeConditionPresenter(IPresenter<Helpdesk.DomainModel.Users.User, HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public MultipleConditionValues<User> Present(AssigneeMetricCondition presentable)
        {
            // ToList builds the list eagerly, in the order of presentable.Values, and calls the
            // user presenter once per user. An empty Values gives an empty Argument list rather
            // than null.
            var assigneeCondition = new MultipleConditionValues<User>
                                        {
                                            Id = presentable.Id.ToString(),
                                            Type = presentable.ConditionType.ToString(),
                                            Operator = presentable.Operator.ToString(),
                                            Argument = presentable.Values.Select(user => _userPresenter.Present(user).AsUserExtended()).ToList()
                                        };

            return assigneeCondition;
        }
    }
}
