/*
 * Adds an indexed, non-null Suspended flag and an indexed, nullable ApplicationActivityId Guid to
 * the RawWebsiteActivities table; Down undoes this.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedSuspendedAndActivityIdToRawWebsiteAcitivities : DbMigration
    {
        public override void Up()
        {
            // The false default gives rows already in the table a value, so the non-null column
            // can be added.
            AddColumn("businessview.RawWebsiteActivities", "Suspended", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("businessview.RawWebsiteActivities", "ApplicationActivityId", c => c.Guid());
            CreateIndex("businessview.RawWebsiteActivities", "Suspended");
            CreateIndex("businessview.RawWebsiteActivities", "ApplicationActivityId");
        }
        
        public override void Down()
        {
            // The indexes are dropped before the columns they cover, because an indexed column
            // can't be dropped.
            DropIndex("businessview.RawWebsiteActivities", new[] { "Suspended" });
            DropIndex("businessview.RawWebsiteActivities", new[] { "ApplicationActivityId" });
            DropColumn("businessview.RawWebsiteActivities", "ApplicationActivityId");
            DropColumn("businessview.RawWebsiteActivities", "Suspended");
        }
    }
}
