/*
 * Lets migrations change the RdbmsDataContext schema automatically under a fixed context key.
 */
using System.Data.Entity.Migrations;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
	public sealed class Configuration : DbMigrationsConfiguration<RdbmsDataContext>
	{
		public Configuration()
		{
			AutomaticMigrationsEnabled = true;
			ContextKey = "Tallarel.Helpdesk.DataContext.RdbmsDataContext";
		}
	}
}
