/*
 * Holds one automation rule: its trigger, quantifier, conditions and actions, plus subject,
 * description and an active flag.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
// ReSharper disable VirtualMemberCallInConstructor

namespace Tallarel.Helpdesk.DomainModel.Automations
{
	public class Automation : IEntity<Guid>
	{
		/// <summary>
		/// A new automation gets a fresh Id and a UTC creation date, and starts not deleted. The
		/// Actions and Conditions collections are left null.
		/// </summary>
		public Automation()
		{
			Id = Guid.NewGuid();
			CreationDate = DateTime.UtcNow;
			Deleted = false;
		}

		public virtual ICollection<AutomationAction> Actions { get; set; }

		public AutomationTrigger AutomationTrigger { get; set; }

		public virtual ICollection<AutomationCondition> Conditions { get; set; }
		public DateTime CreationDate { get; private set; }

		public bool Deleted { get; internal set; }

		public string Description { get; set; }

		public Guid Id { get; private set; }

		public bool IsActive { get; set; }

		public Quantifier Quantifier { get; set; }

		public string Subject { get; set; }
	}
}
