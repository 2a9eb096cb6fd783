/*
 * Replaces the single Date of a free work day with a StartDate and EndDate span. It also replaces
 * the single Type of a week day's work hours with DayOfStart and DayOfEnd, and adds a local time
 * offset to both tables. Up adds the new columns with defaults, copies the old values over in SQL,
 * then drops the old columns. Down brings back the old layout but copies no values back.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddWeekDayWorkAndFreeWorkDayInUtc : DbMigration
    {
        public override void Up()
        {
            // The index on Date goes before the column it covers is dropped further down.
            DropIndex("helpdesk.FreeWorkDays", new[] { "Date" });
            // Existing rows need a value for these non-nullable columns. They start with
            // DateTime.MinValue for StartDate and EndDate, later filled with the whole day of Date, and a zero offset.
            AddColumn("helpdesk.FreeWorkDays", "StartDate", c => c.DateTime(nullable: false, defaultValue: DateTime.MinValue));
            AddColumn("helpdesk.FreeWorkDays", "EndDate", c => c.DateTime(nullable: false, defaultValue: DateTime.MinValue));
            AddColumn("helpdesk.FreeWorkDays", "ToLocalTimeOffset", c => c.Time(nullable: false, precision: 6, defaultValue: TimeSpan.Zero));
            // Existing work hour rows start with DayOfStart and DayOfEnd at 0, later filled from Type, and a zero offset.
            AddColumn("helpdesk.WeekDayWorkHours", "DayOfStart", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("helpdesk.WeekDayWorkHours", "DayOfEnd", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("helpdesk.WeekDayWorkHours", "ToLocalTimeOffset", c => c.Time(nullable: false, precision: 6, defaultValue: TimeSpan.Zero));
            CreateIndex("helpdesk.FreeWorkDays", "StartDate", unique: false, name: "IX_SingleFreeWorkDayStart");
            CreateIndex("helpdesk.FreeWorkDays", "EndDate", unique: false, name: "IX_SingleFreeWorkDayEnd");
            // EndDate is StartDate plus one day. A Date at midnight gives a span from that
            // midnight to the next.
            Sql(@"UPDATE helpdesk.""FreeWorkDays"" SET ""StartDate"" = ""Date"", ""EndDate"" = ""Date"" + interval '1 day'");
            // Start and end day both take the old Type, so each existing row still covers exactly
            // one day.
            Sql(@"UPDATE helpdesk.""WeekDayWorkHours"" SET ""DayOfStart"" = ""Type"", ""DayOfEnd"" = ""Type""");
            // The old columns are dropped only after both updates have read them.
            DropColumn("helpdesk.FreeWorkDays", "Date");
            DropColumn("helpdesk.WeekDayWorkHours", "Type");
        }
        
        public override void Down()
        {
            // Type and Date come back as non-nullable with no default or copied values. The new
            // columns are then dropped with their data.
            AddColumn("helpdesk.WeekDayWorkHours", "Type", c => c.Int(nullable: false));
            AddColumn("helpdesk.FreeWorkDays", "Date", c => c.DateTime(nullable: false));
            DropIndex("helpdesk.FreeWorkDays", "IX_SingleFreeWorkDayEnd");
            DropIndex("helpdesk.FreeWorkDays", "IX_SingleFreeWorkDayStart");
            DropColumn("helpdesk.WeekDayWorkHours", "ToLocalTimeOffset");
            DropColumn("helpdesk.WeekDayWorkHours", "DayOfEnd");
            DropColumn("helpdesk.WeekDayWorkHours", "DayOfStart");
            DropColumn("helpdesk.FreeWorkDays", "ToLocalTimeOffset");
            DropColumn("helpdesk.FreeWorkDays", "EndDate");
            DropColumn("helpdesk.FreeWorkDays", "StartDate");
            // Recreates the index on Date that Up dropped, under the default name.
            CreateIndex("helpdesk.FreeWorkDays", "Date");
        }
    }
}
