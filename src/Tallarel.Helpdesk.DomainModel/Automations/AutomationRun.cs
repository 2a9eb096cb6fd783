/*
 * Records one execution of an automation, stamped with a new Id and a UTC creation time, and
 * collects the AutomationActionRun entries for that execution.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;
// ReSharper disable VirtualMemberCallInConstructor

namespace Tallarel.Helpdesk.DomainModel.Automations
{
	public class AutomationRun : IEntity<Guid>
	{
		public AutomationRun(Automation automation)
		{
			Id = Guid.NewGuid();
			CreationDate = DateTime.UtcNow;

			Automation = automation;
			// Makes sure a newly built run has a non-null collection, so action runs can be added
			// at once.
			ActionRuns = ActionRuns ?? new List<AutomationActionRun>();
		}

		protected AutomationRun()
		{
		}

		public virtual ICollection<AutomationActionRun> ActionRuns { get; protected set; }

		public virtual Automation Automation { get; protected set; }

		public DateTime CreationDate { get; private set; }

		public Guid Id { get; private set; }
	}
}
