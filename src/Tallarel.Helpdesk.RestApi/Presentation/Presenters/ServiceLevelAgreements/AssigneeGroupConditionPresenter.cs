/*
 * Converts an assignee-group SLA condition into its REST form. It turns the id, condition type and
 * operator into strings and presents every group in the condition's values through the injected
 * group presenter.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class AssigneeGroupConditionPresenter : IPresenter<AssigneeGroupMetricCondition, MultipleConditionValues<RestModels.Resources.Users.UserGroup>>
    {
        /// <summary>
        /// Supplied by the caller, so that presenter decides the shape of each group in Argument.
        /// </summary>
        private readonly IPresenter<Helpdesk.DomainModel.Users.UserGroup, RestModels.Resources.Users.UserGroup> _userGroupPresenter;

        public AssigneeGroupConditionPresenter(IPresenter<Helpdesk.DomainModel.Users.UserGroup, RestModels.Resources.Users.UserGroup> userGroupPresenter)
        {
            _userGroupPresenter = userGroupPresenter;
        }

        public MultipleConditionValues<RestModels.Resources.Users.UserGroup> Present(AssigneeGroupMetricCondition presentable)
        {
            // ToList materializes the groups at once, in source order, with one presenter call per
            // group. The DTO therefore holds a fixed list, not a lazy query over the domain
            // collection. An empty Values yields an empty Argument.
            var assigneeGroupCondition = new MultipleConditionValues<RestModels.Resources.Users.UserGroup>
                                             {
                                                 Id = presentable.Id.ToString(),
                                                 Type = presentable.ConditionType.ToString(),
                                                 Operator = presentable.Operator.ToString(),
                                                 Argument = presentable.Values.Select(user => _userGroupPresenter.Present(user)).ToList()
                                             };
            return assigneeGroupCondition;
        }
    }
}
