using System;
using System.Data.Entity.Migrations;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ArticleCustomFiltering : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            Sql("update \"helpdesk\".\"Filters\" set \"Discriminator\" = 'TicketCategoryFilter' where \"Discriminator\" = 'CategoryIdWithAllCategoriesFilter'");
            Sql("update \"helpdesk\".\"Filters\" set \"Discriminator\" = 'TicketPriorityFilter' where \"Discriminator\" = 'PriorityFilter'");
            Sql("update \"helpdesk\".\"Filters\" set \"Discriminator\" = 'TicketAssigneeFilter' where \"Discriminator\" = 'AssigneeFilter'");
            Sql("update \"helpdesk\".\"Filters\" set \"Discriminator\" = 'TicketDateFilter' where \"Discriminator\" = 'DateFilter'");
            Sql("update \"helpdesk\".\"Filters\" set \"Discriminator\" = 'TicketStatusFilter' where \"Discriminator\" = 'StatusFilter'");

            DropForeignKey("helpdesk.Filters", "Category_Id", "helpdesk.Categories");
            RenameColumn(table: "helpdesk.Filters", name: "DateFilter_DateFilterType", newName: "TicketDateFilter_DateFilterType");
            RenameColumn(table: "helpdesk.Filters", name: "StatusFilter_TicketStatus", newName: "TicketStatusFilter_TicketStatus");

            AddColumn("helpdesk.FilterGroups", "FilterType_Subject", c => c.Int(nullable: false, defaultValue: 0));
            RenameColumn(table: "helpdesk.FilterGroups", name: "FilterType", newName: "FilterType_TicketFilterType");
            AlterColumn("helpdesk.FilterGroups", "FilterType_TicketFilterType", c => c.Int());
            AddColumn("helpdesk.FilterGroups", "FilterType_ArticleFilterType", c => c.Int());

            AddColumn("helpdesk.Filters", "ArticleStatusFilter_ArticleStatus", c => c.Int());

            RenameColumn(table: "helpdesk.Filters", name: "Category_Id", newName: "Category_Id1");
            AddColumn("helpdesk.Filters", "Category_Id", c => c.Guid());
            CreateIndex("helpdesk.Filters", "Category_Id", name: "IX_Category_Id_Article");
            AddForeignKey("helpdesk.Filters", "Category_Id", "helpdesk.Categories", "Id");
            AddForeignKey("helpdesk.Filters", "Category_Id1", "helpdesk.Categories", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            throw new NotSupportedException();
        }

        string IMigrationMetadata.Id
        {
            get { return "201702010811277_ArticleCustomFiltering"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(ArticleCustomFiltering));
    }
}
