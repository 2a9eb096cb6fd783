/*
 * Target priority with a name, a default flag and an integer sort order.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class Priority
	{
		public bool Default { get; set; }

		public Guid Id { get; set; }

		public string Name { get; set; }

		public int Order { get; set; }
	}
}
