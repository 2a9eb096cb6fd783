/*
 * Adds a required CreationDateTime column to businessview.ActivityExceptions, and Down drops it
 * again.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ActivityExceptionsCreationDateTimeFieldAdded : DbMigration
    {
        public override void Up()
        {
            // DateTime.UtcNow is read once when Up runs, so that single instant becomes the column
            // default and fills every existing row.
            AddColumn("businessview.ActivityExceptions", "CreationDateTime", c => c.DateTime(nullable: false, defaultValue: DateTime.UtcNow));
        }
        
        public override void Down()
        {
            DropColumn("businessview.ActivityExceptions", "CreationDateTime");
        }
    }
}
