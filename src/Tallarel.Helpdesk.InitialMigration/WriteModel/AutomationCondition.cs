/*
 * Condition of one Automation, linked through the Automation_Id set in the constructor along with
 * a new Id; its Argument is nullable, and it adds an operator pair.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class AutomationCondition
	{
		public AutomationCondition(Guid automationId)
		{
			Id = Guid.NewGuid();
			Automation_Id = automationId;
		}

		public int? Argument { get; set; }

		public string ArgumentColumn { get; set; }

		public Guid Automation_Id { get; private set; }

		public Guid Id { get; private set; }

		public int Operator { get; set; }

		public string OperatorColumn { get; set; }

		public string Type { get; set; }
	}
}
