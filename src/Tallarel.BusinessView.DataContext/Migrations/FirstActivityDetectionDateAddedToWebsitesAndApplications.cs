/*
 * Adds a nullable FirstActivityDetectionDate column to both businessview.Applications and
 * businessview.Websites, and indexes each one. Existing rows start with null.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FirstActivityDetectionDateAddedToWebsitesAndApplications : DbMigration
    {
        public override void Up()
        {
            AddColumn("businessview.Applications", "FirstActivityDetectionDate", c => c.DateTime());
            AddColumn("businessview.Websites", "FirstActivityDetectionDate", c => c.DateTime());
            // The two index names differ in form, Application in the singular and Websites in the
            // plural. Down must repeat them exactly as written here.
            CreateIndex("businessview.Applications", "FirstActivityDetectionDate", name: "IDX_Application_FirstActivityDetectionDate");
            CreateIndex("businessview.Websites", "FirstActivityDetectionDate", name: "IDX_Websites_FirstActivityDetectionDate");
        }
        
        public override void Down()
        {
            // Down drops the indexes before the columns they cover, the reverse of the order in
            // Up.
            DropIndex("businessview.Applications", "IDX_Application_FirstActivityDetectionDate");
            DropIndex("businessview.Websites", "IDX_Websites_FirstActivityDetectionDate");
            DropColumn("businessview.Websites", "FirstActivityDetectionDate");
            DropColumn("businessview.Applications", "FirstActivityDetectionDate");
        }
    }
}
