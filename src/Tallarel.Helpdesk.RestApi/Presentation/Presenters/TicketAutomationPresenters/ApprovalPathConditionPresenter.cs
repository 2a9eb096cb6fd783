/*
 * Turns approval-path ticket conditions into REST conditions made of an operator and an optional
 * user argument. ApprovalPathCondition has two presenters: one keeps the full
 * ApprovalPathOperator, and the other writes the creation-specific operator enum.
 * ApprovalPathChangedCondition gets the third presenter. Each presenter starts from base.Present,
 * then sets the operator and converts the user with ToRest.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
	/// <summary>
	/// REST shape for the condition: an ApprovalPathOperator plus a REST user.
	/// </summary>
	public class ApprovalPathConditionRest : ConditionWithArgument<ApprovalPathOperator, User>
	{
	}

	public class ApprovalPathConditionPresenter : ATicketConditionPresenter<ApprovalPathCondition, ApprovalPathConditionRest>
	{
		public override ApprovalPathConditionRest Present(ApprovalPathCondition condition)
		{
			var result = base.Present(condition);
			result.Operator = condition.Operator;
			// A null user stays null, so ToRest is only called when a user is set.
			result.Argument = condition.Argument?.ToRest();
			return result;
		}
	}

	public class ApprovalPathConditionForCreationRest : ConditionWithArgument<ApprovalPathOperatorForCreation, User>
	{
	}

	/// <summary>
	/// Reads the same domain condition as ApprovalPathConditionPresenter but produces the
	/// creation-side REST type.
	/// </summary>
	public class ApprovalPathConditionForCreationPresenter : ATicketConditionPresenter<ApprovalPathCondition, ApprovalPathConditionForCreationRest>
	{
		public override ApprovalPathConditionForCreationRest Present(ApprovalPathCondition condition)
		{
			var result = base.Present(condition);
			// ApprovalPathOperatorForCreation holds the first values of ApprovalPathOperator, so
			// the operator is cast across.
			result.Operator = (ApprovalPathOperatorForCreation)condition.Operator;
			// As in the other presenters, a missing user gives a null argument.
			result.Argument = condition.Argument?.ToRest();
			return result;
		}
	}

	public class ApprovalPathChangedConditionRest : ConditionWithArgument<ApprovalPathOperator, User>
	{
	}

	public class ApprovalPathChangeConditionPresenter : ATicketConditionPresenter<ApprovalPathChangedCondition, ApprovalPathChangedConditionRest>
	{
		public override ApprovalPathChangedConditionRest Present(ApprovalPathChangedCondition condition)
		{
			var result = base.Present(condition);
			// The operator is copied as is, with the same enum type as the plain approval-path
			// REST condition.
			result.Operator = condition.Operator;
			result.Argument = condition.Argument?.ToRest();
			return result;
		}
	}
}
