using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
	[GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
	public sealed partial class GlobalViewCascadeDelete : IMigrationMetadata
	{
		
		string IMigrationMetadata.Id
		{
			get { return "201801041102474_GlobalViewCascadeDelete"; }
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

		private readonly ResourceManager Resources = new ResourceManager(typeof(GlobalViewCascadeDelete));
	}
}
