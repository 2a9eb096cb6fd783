using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CustomFieldColumnInTicket : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CustomFieldColumnInTicket));
        
        string IMigrationMetadata.Id
        {
            get { return "201806291121450_CustomFieldColumnInTicket"; }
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
            AddColumn("helpdesk.Tickets", "CustomFields", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Tickets", "CustomFields");
        }
    }
}
