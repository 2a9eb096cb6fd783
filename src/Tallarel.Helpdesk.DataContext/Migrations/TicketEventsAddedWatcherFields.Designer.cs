using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
	[GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
	public sealed partial class TicketEventsAddedWatcherFields : IMigrationMetadata
	{
		
		string IMigrationMetadata.Id
		{
			get { return "201805251521192_TicketEventsAddedWatcherFields"; }
		}
		
		string IMigrationMetadata.Source
		{
			get { return null; }
		}
		
		string IMigrationMetadata.Target
		{
			get 
			{
				
				return Resources.GetString("Target");
			}
		}

		private readonly ResourceManager Resources = new ResourceManager(typeof(TicketEventsAddedWatcherFields));
	}
}
