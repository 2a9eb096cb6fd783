using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CustomFieldFormTable : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CustomFieldFormTable));
        
        string IMigrationMetadata.Id
        {
            get { return "201806181159263_CustomFieldFormTable"; }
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
            CreateTable(
                "helpdesk.CustomFieldForms",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: new Guid(), identity: false),
                        Title = c.String(nullable: false, maxLength: 100, defaultValue: string.Empty),
                        TicketFieldsJson = c.String(nullable: false, defaultValue: string.Empty),
                        Disabled = c.Boolean(nullable: false, defaultValue: false),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("helpdesk.Categories", "CustomFieldForm_Id", c => c.Guid());
            CreateIndex("helpdesk.Categories", "CustomFieldForm_Id");
            AddForeignKey("helpdesk.Categories", "CustomFieldForm_Id", "helpdesk.CustomFieldForms", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.Categories", "CustomFieldForm_Id", "helpdesk.CustomFieldForms");
            DropIndex("helpdesk.Categories", new[] { "CustomFieldForm_Id" });
            DropColumn("helpdesk.Categories", "CustomFieldForm_Id");
            DropTable("helpdesk.CustomFieldForms");
        }
    }
}
