/*
 * Entity Framework 6 migration that adds two tables to the businessview schema, holding per-user
 * daily activity for applications and for websites. Up creates the tables with their foreign keys
 * and composite indexes, and Down removes them again.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddedDailyWebsiteAndApplicationActivities : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            // Each row records one user's activity in one application for the unit beginning at
            // StartOfUnit, with first and last activity times and an integer Duration. Titles is
            // the only nullable column. The composite index is not unique.
            CreateTable(
                "businessview.UserDailyApplicationActivities",
                c => new { Id = c.Int(nullable: false, identity: true), Application_Id = c.Int(nullable: false), StartOfUnit = c.DateTime(nullable: false), UserId = c.Int(nullable: false), Titles = c.String(), FirstActivity = c.DateTime(nullable: false), LastActivity = c.DateTime(nullable: false), Duration = c.Int(nullable: false), }).PrimaryKey(t => t.Id).ForeignKey("businessview.Applications", t => t.Application_Id).Index(t => new { t.Application_Id, t.UserId, t.StartOfUnit }, name: "IDX_UserDailyApplicationActivity_ApplicationId_UserId_StartOfUnit");
            
            // Same layout as the application table plus Website_Id. Each row references both a
            // website and the application it was seen in, so the index adds Application_Id as its
            // last key.
            CreateTable(
                "businessview.UserDailyWebsiteActivities",
                c => new { Id = c.Int(nullable: false, identity: true), Website_Id = c.Int(nullable: false), StartOfUnit = c.DateTime(nullable: false), UserId = c.Int(nullable: false), Application_Id = c.Int(nullable: false), Titles = c.String(), FirstActivity = c.DateTime(nullable: false), LastActivity = c.DateTime(nullable: false), Duration = c.Int(nullable: false), }).PrimaryKey(t => t.Id).ForeignKey("businessview.Applications", t => t.Application_Id).ForeignKey("businessview.Websites", t => t.Website_Id).Index(t => new { t.Website_Id, t.UserId, t.StartOfUnit, t.Application_Id }, name: "IDX_UserDailyWebsiteActivity_WebsiteId_UserId_StartOfUnit_Application_Id");
            
        }
        
        public override void Down()
        {
            // Foreign keys and indexes are dropped before the tables, reversing the order of Up.
            DropForeignKey("businessview.UserDailyWebsiteActivities", "Website_Id", "businessview.Websites");
            DropForeignKey("businessview.UserDailyWebsiteActivities", "Application_Id", "businessview.Applications");
            DropForeignKey("businessview.UserDailyApplicationActivities", "Application_Id", "businessview.Applications");
            DropIndex("businessview.UserDailyWebsiteActivities", "IDX_UserDailyWebsiteActivity_WebsiteId_UserId_StartOfUnit_Application_Id");
            DropIndex("businessview.UserDailyApplicationActivities", "IDX_UserDailyApplicationActivity_ApplicationId_UserId_StartOfUnit");
            DropTable("businessview.UserDailyWebsiteActivities");
            DropTable("businessview.UserDailyApplicationActivities");
        }
    }
}
