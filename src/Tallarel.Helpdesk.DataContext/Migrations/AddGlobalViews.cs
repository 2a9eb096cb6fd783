/*
 * Creates two tables in the helpdesk schema: an aggregation table holding only a Guid key, and a
 * per-user view table linking a user, a view and optionally an aggregation. Up builds the parent
 * table first so the child's foreign key has a target to point at, and Down undoes the work in
 * reverse.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    public partial class AddGlobalViews : DbMigration
    {
        public override void Up()
        {
            // This table has no columns besides its key, so its rows serve only to group
            // GlobalUserViews rows.
            CreateTable(
                "helpdesk.GlobalViewsAggregations",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                    })
                .PrimaryKey(t => t.Id);
            
            // User_Id and View_Id are required and cascade, so deleting a user or view removes its
            // rows here; GlobalViewsAggregation_Id is nullable and does not cascade.
            CreateTable(
                "helpdesk.GlobalUserViews",
                c => new
                    {
                        Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        User_Id = c.Int(nullable: false, defaultValue: 0),
                        View_Id = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        GlobalViewsAggregation_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Users", t => t.User_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.Views", t => t.View_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.GlobalViewsAggregations", t => t.GlobalViewsAggregation_Id)
                .Index(t => t.User_Id)
                .Index(t => t.View_Id)
                .Index(t => t.GlobalViewsAggregation_Id);
        }
        
        public override void Down()
        {
            // Foreign keys go before indexes and the child table before the parent, since
            // GlobalViewsAggregations cannot be dropped while GlobalUserViews still refers to it.
            DropForeignKey("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id", "helpdesk.GlobalViewsAggregations");
            DropForeignKey("helpdesk.GlobalUserViews", "View_Id", "helpdesk.Views");
            DropForeignKey("helpdesk.GlobalUserViews", "User_Id", "helpdesk.Users");
            DropIndex("helpdesk.GlobalUserViews", new[] { "GlobalViewsAggregation_Id" });
            DropIndex("helpdesk.GlobalUserViews", new[] { "View_Id" });
            DropIndex("helpdesk.GlobalUserViews", new[] { "User_Id" });
            DropTable("helpdesk.GlobalUserViews");
            DropTable("helpdesk.GlobalViewsAggregations");
        }
    }
}
