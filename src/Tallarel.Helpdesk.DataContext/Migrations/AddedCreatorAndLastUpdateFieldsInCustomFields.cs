using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddedCreatorAndLastUpdateFieldsInCustomFields : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddedCreatorAndLastUpdateFieldsInCustomFields));
        
        string IMigrationMetadata.Id
        {
            get { return "201807160859492_AddedCreatorAndLastUpdateFieldsInCustomFields"; }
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
            AddColumn("helpdesk.CustomFieldForms", "LastUpdate", c => c.DateTime(nullable: false));
            AddColumn("helpdesk.CustomFieldForms", "Creator_Id", c => c.Int());
            CreateIndex("helpdesk.CustomFieldForms", "Creator_Id");
            AddForeignKey("helpdesk.CustomFieldForms", "Creator_Id", "helpdesk.Users", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.CustomFieldForms", "Creator_Id", "helpdesk.Users");
            DropIndex("helpdesk.CustomFieldForms", new[] { "Creator_Id" });
            DropColumn("helpdesk.CustomFieldForms", "Creator_Id");
            DropColumn("helpdesk.CustomFieldForms", "LastUpdate");
        }
    }
}
