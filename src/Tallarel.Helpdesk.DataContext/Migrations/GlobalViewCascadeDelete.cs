/*
 * Makes GlobalUserViews.GlobalViewsAggregation_Id required and gives it a cascading foreign key,
 * so deleting an aggregation deletes its user views. Down turns it back into a nullable column
 * without cascade.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    public partial class GlobalViewCascadeDelete : DbMigration
    {
        public override void Up()
        {
            // The key and index are removed before AlterColumn changes the column, then rebuilt in
            // the reverse order.
            DropForeignKey("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id", "helpdesk.GlobalViewsAggregations");
            DropIndex("helpdesk.GlobalUserViews", new[] { "GlobalViewsAggregation_Id" });
            // No default value is supplied, so rows whose aggregation is still null must be dealt
            // with before this step can succeed.
            AlterColumn("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id", c => c.Guid(nullable: false));
            CreateIndex("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id");
            AddForeignKey("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id", "helpdesk.GlobalViewsAggregations", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id", "helpdesk.GlobalViewsAggregations");
            DropIndex("helpdesk.GlobalUserViews", new[] { "GlobalViewsAggregation_Id" });
            AlterColumn("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id", c => c.Guid());
            CreateIndex("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id");
            AddForeignKey("helpdesk.GlobalUserViews", "GlobalViewsAggregation_Id", "helpdesk.GlobalViewsAggregations", "Id");
        }
    }
}
