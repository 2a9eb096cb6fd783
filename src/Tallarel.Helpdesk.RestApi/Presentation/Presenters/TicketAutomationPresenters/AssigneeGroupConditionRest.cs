/*
 * Declares the REST shape of an assignee-group condition, which pairs an OperatorIsInGroup
 * operator with a REST user group as its argument.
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
	/// Adds no members; it only gives the generic condition a concrete type name.
	/// </summary>
	public class AssigneeGroupConditionRest : ConditionWithArgument<OperatorIsInGroup, UserGroup>
	{
	}
}
