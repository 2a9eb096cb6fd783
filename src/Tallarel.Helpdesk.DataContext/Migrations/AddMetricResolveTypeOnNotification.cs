using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddMetricResolveTypeOnNotification : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddMetricResolveTypeOnNotification));
        
        string IMigrationMetadata.Id
        {
            get { return "201704131139368_AddMetricResolveTypeOnNotification"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("helpdesk.Notifications", "MetricOverRunNotification_ResolveType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Notifications", "MetricOverRunNotification_ResolveType");
        }
    }
}
