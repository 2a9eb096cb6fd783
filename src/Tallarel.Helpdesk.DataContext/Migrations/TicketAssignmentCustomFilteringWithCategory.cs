using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TicketAssignmentCustomFilteringWithCategory : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TicketAssignmentCustomFilteringWithCategory));
        
        string IMigrationMetadata.Id
        {
            get { return "201704121235549_TicketAssignmentCustomFilteringWithCategory"; }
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
            DropForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories");
            AddColumn("helpdesk.Filters", "TicketAssignmentCategoryFilter_WithCategory", c => c.Boolean());
            AddForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories");
            DropColumn("helpdesk.Filters", "TicketAssignmentCategoryFilter_WithCategory");
            AddForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories", "Id", cascadeDelete: true);
        }
    }
}
