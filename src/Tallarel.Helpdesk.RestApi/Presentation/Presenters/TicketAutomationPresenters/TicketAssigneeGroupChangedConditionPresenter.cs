/*
 * Converts an assignee-group-changed ticket condition into its REST form. The base presenter fills
 * the shared condition fields. The operator is then copied directly, and the group argument is
 * converted by an injected user-group presenter.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.Helpdesk.RestModels.Resources.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using DomainUserGroup = Tallarel.Helpdesk.DomainModel.Users.UserGroup;
using UserGroup = Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
	/// <summary>
	/// Has the same generic shape as AssigneeGroupConditionRest but is kept as its own type for the
	/// changed condition.
	/// </summary>
	public class AssigneeGroupChangedConditionRest : ConditionWithArgument<OperatorIsInGroup, UserGroup>
	{
	}

	public class TicketAssigneeGroupChangedConditionPresenter : ATicketConditionPresenter<AssigneeGroupChangedCondition, AssigneeGroupChangedConditionRest>
	{
		private readonly IPresenter<DomainUserGroup, UserGroup> _userGroupPresenter;

		public TicketAssigneeGroupChangedConditionPresenter(IPresenter<DomainUserGroup, UserGroup> userGroupPresenter)
		{
			_userGroupPresenter = userGroupPresenter;
		}

		public override AssigneeGroupChangedConditionRest Present(AssigneeGroupChangedCondition condition)
		{
			var result = base.Present(condition);
			result.Operator = condition.Operator;
			// A null group yields a null argument without calling the group presenter.
			result.Argument = condition.Argument != null ? _userGroupPresenter.Present(condition.Argument) : null;
			return result;
		}
	}
}
