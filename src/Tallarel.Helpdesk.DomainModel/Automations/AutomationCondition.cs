/*
 * Abstract base for automation conditions: each gets a new Guid Id, plus a back-reference to its
 * automation that only subclasses may set.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
// ReSharper disable VirtualMemberCallInConstructor

namespace Tallarel.Helpdesk.DomainModel.Automations
{
	public abstract class AutomationCondition
	{
		protected AutomationCondition()
		{
			Id = Guid.NewGuid();
		}

		public virtual Automation Automation { get; protected set; }

		public Guid Id { get; private set; }
	}
}
