/*
 * Action of one Automation; the constructor sets a new Id and the parent Automation_Id, and
 * neither can be changed from outside.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class AutomationAction
	{
		public AutomationAction(Guid automationId)
		{
			Id = Guid.NewGuid();
			Automation_Id = automationId;
		}

		public int Argument { get; set; }

		public string ArgumentColumn { get; set; }

		public Guid Automation_Id { get; private set; }

		public Guid Id { get; private set; }

		public string Type { get; set; }
	}
}
