/*
 * Automation with a trigger, a quantifier and lists of actions and conditions.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class Automation
	{
		/// <summary>
		/// Each new instance gets a fresh Guid, the current UTC time and the active flag; Id and
		/// CreationDate have private setters and cannot change later, while Actions and Conditions
		/// stay null until assigned.
		/// </summary>
		public Automation()
		{
			this.Id = Guid.NewGuid();
			this.CreationDate = DateTime.UtcNow;
			this.IsActive = true;
		}

		public List<AutomationAction> Actions { get; set; }

		public int AutomationTrigger { get; set; }

		public List<AutomationCondition> Conditions { get; set; }

		public DateTime CreationDate { get; private set; }

		public string Description { get; set; }

		public Guid Id { get; private set; }

		public bool IsActive { get; set; }

		public int Quantifier { get; set; }

		public string Subject { get; set; }
	}
}
