/*
 * Target category with a Guid key, a display name and a default flag.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class Category
	{
		public bool Default { get; set; }

		public Guid Id { get; set; }

		public string Name { get; set; }
	}
}
