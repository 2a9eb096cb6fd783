/*
 * Ticket condition that pairs a FullChangedWithSetOperator with a user argument and reports
 * TicketAssignee as its type. AssigneeCondition reports the same type, so consumers must tell them
 * apart by class.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
	public class AssigneeChangedCondition : AutomationCondition, IEntity<Guid>, ITicketConditionType
	{
		/// <summary>
		/// The parameter named device is stored as the user Argument.
		/// </summary>
		public AssigneeChangedCondition(FullChangedWithSetOperator @operator, User device)
		{
			Operator = @operator;
			Argument = device;
		}

		protected AssigneeChangedCondition()
		{
		}

		public virtual User Argument { get; set; }

		public FullChangedWithSetOperator Operator { get; set; }

		public TicketConditionType Type => TicketConditionType.TicketAssignee;
	}
}
