/*
 * Replaces four PostgreSQL cleanup functions in the businessview schema with versions that clear
 * seven activity tables, including UserProductivityAlerts, and restores the earlier definitions on
 * downgrade. Each function body is held in a constant SQL string. Up sends the four new ones, and
 * Down sends the four held by AddCleanupDbFunction. Every function walks the same seven tables in
 * the same order, adds up the rows it removes and returns that total as an INT.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CleanUpDbFunctionModyfied : DbMigration
    {
        /// <summary>
        /// Deletes rows whose day falls in an inclusive window from startingDay to startingDay plus
        /// days, comparing on the date part only, so any time of day on the last day still matches.
        /// For example, startingDay D with days 2 gives endDate D+2, so rows on D, D+1 and D+2 are
        /// removed. Days 0 removes only day D, and a negative days puts endDate before startingDay,
        /// so nothing matches. After each DELETE, GET DIAGNOSTICS reads that statement's ROW_COUNT
        /// and adds it to the running total returned at the end.
        /// </summary>
        internal const string CreateFunction_CleanupActivityByDate_v2 = @"CREATE OR REPLACE FUNCTION businessview.CleanupActivityByDate(startingDay DATE, days INT)
        RETURNS INT
        LANGUAGE plpgsql
        AS $$
        DECLARE
        endDate DATE;
        counterOfDeleted INT;
        rowCount INT;
        BEGIN
        counterOfDeleted:=0;
        endDate:=(startingDay + (days * interval '1 day'))::date;
        -- RawApplicationActivities	 
        DELETE FROM businessview.""RawApplicationActivities"" WHERE ""StartOf""::date >= startingDay AND ""StartOf""::date <= endDate;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- RawWebsiteActivities		
        DELETE FROM businessview.""RawWebsiteActivities"" WHERE ""StartOf""::date >= startingDay AND ""StartOf""::date <= endDate;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserApplicationActivityUnits
        DELETE FROM businessview.""UserApplicationActivityUnits"" WHERE ""StartOfUnit""::date >= startingDay AND ""StartOfUnit""::date <= endDate;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserWebsiteActivityUnits
        DELETE FROM businessview.""UserWebsiteActivityUnits"" WHERE ""StartOfUnit""::date >= startingDay AND ""StartOfUnit""::date <= endDate;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;							 
        -- UserDailyApplicationActivities
        DELETE FROM businessview.""UserDailyApplicationActivities"" WHERE ""StartOfUnit""::date >= startingDay AND ""StartOfUnit""::date <= endDate;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserDailyWebsiteActivities
        DELETE FROM businessview.""UserDailyWebsiteActivities"" WHERE ""StartOfUnit""::date >= startingDay AND ""StartOfUnit""::date <= endDate;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserProductivityAlerts
        DELETE FROM businessview.""UserProductivityAlerts"" WHERE ""CreationDateTime""::date >= startingDay  AND ""CreationDateTime""::date <= endDate;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        RETURN counterOfDeleted;
        END
        $$";

        /// <summary>
        /// Removes every row belonging to one user from the seven tables, matching on the UserId
        /// column except in UserProductivityAlerts, where the key column is User_Id, the name
        /// ProductivityAlertsModified gives it. A user with no rows yields 0; the return value is
        /// the sum of the seven ROW_COUNT readings.
        /// </summary>
        internal const string CreateFunction_CleanupActivityByUser_v2 = @"CREATE OR REPLACE FUNCTION businessview.CleanupActivityByUser(userId INT)
        RETURNS INT
        LANGUAGE plpgsql
        AS $$
        DECLARE
        counterOfDeleted INT;
        rowCount INT;
        BEGIN
        counterOfDeleted:=0;
        -- RawApplicationActivities	 
        DELETE FROM businessview.""RawApplicationActivities"" WHERE ""UserId"" = userId;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- RawWebsiteActivities		
        DELETE FROM businessview.""RawWebsiteActivities"" WHERE ""UserId"" = userId;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserApplicationActivityUnits
        DELETE FROM businessview.""UserApplicationActivityUnits"" WHERE ""UserId"" = userId;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserWebsiteActivityUnits
        DELETE FROM businessview.""UserWebsiteActivityUnits"" WHERE ""UserId"" = userId;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;							 
        -- UserDailyApplicationActivities
        DELETE FROM businessview.""UserDailyApplicationActivities"" WHERE ""UserId"" = userId;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserDailyWebsiteActivities
        DELETE FROM businessview.""UserDailyWebsiteActivities"" WHERE ""UserId"" = userId;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserProductivityAlerts
        DELETE FROM businessview.""UserProductivityAlerts"" WHERE ""User_Id"" = userId;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	 
        RETURN counterOfDeleted;
        END
        $$";

        /// <summary>
        /// Retention cleanup that deletes everything dated on or before olderThanDay, so the
        /// boundary day itself is removed too; passing day D keeps only rows from D+1 onward. The
        /// raw and alert tables are filtered on StartOf and CreationDateTime, and the unit and
        /// daily tables on StartOfUnit, each cast to date.
        /// </summary>
        internal const string CreateFunction_CleanupActivityRetention_v2 = @"CREATE OR REPLACE FUNCTION businessview.CleanupActivityRetention(olderThanDay DATE)
        RETURNS INT
        LANGUAGE plpgsql
        AS $$
        DECLARE
        counterOfDeleted INT;
        rowCount INT;
        BEGIN
        counterOfDeleted:=0;
        -- RawApplicationActivities	 
        DELETE FROM businessview.""RawApplicationActivities"" WHERE ""StartOf""::date <= olderThanDay;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- RawWebsiteActivities		
        DELETE FROM businessview.""RawWebsiteActivities"" WHERE ""StartOf""::date <= olderThanDay;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserApplicationActivityUnits
        DELETE FROM businessview.""UserApplicationActivityUnits"" WHERE ""StartOfUnit""::date <= olderThanDay;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserWebsiteActivityUnits
        DELETE FROM businessview.""UserWebsiteActivityUnits"" WHERE ""StartOfUnit""::date <= olderThanDay;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;							 
        -- UserDailyApplicationActivities
        DELETE FROM businessview.""UserDailyApplicationActivities"" WHERE ""StartOfUnit""::date <= olderThanDay;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserDailyWebsiteActivities
        DELETE FROM businessview.""UserDailyWebsiteActivities"" WHERE ""StartOfUnit""::date <= olderThanDay;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserProductivityAlerts
        DELETE FROM businessview.""UserProductivityAlerts"" WHERE ""CreationDateTime""::date <= olderThanDay;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        RETURN counterOfDeleted;
        END
        $$";

        /// <summary>
        /// Empties all seven tables with TRUNCATE rather than DELETE, taking SELECT count(*) of
        /// each table just before truncating it, since once truncated the table holds nothing to
        /// count; the sum of those counts is returned. The function takes no arguments, so any call
        /// wipes every user's activity and alert data.
        /// </summary>
        internal const string CreateFunction_CleanupActivityAll_v2 = @"CREATE OR REPLACE FUNCTION businessview.CleanupActivityAll()
        RETURNS INT
        LANGUAGE plpgsql
        AS $$
        DECLARE
        counterOfDeleted INT;
        rowCount INT;
        BEGIN
        counterOfDeleted:=0;
        -- RawApplicationActivities	 
        rowCount = (SELECT count(*) FROM businessview.""RawApplicationActivities"");
        TRUNCATE TABLE businessview.""RawApplicationActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- RawWebsiteActivities		
        rowCount = (SELECT count(*) FROM businessview.""RawWebsiteActivities"");
        TRUNCATE TABLE businessview.""RawWebsiteActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserApplicationActivityUnits
        rowCount = (SELECT count(*) FROM businessview.""UserApplicationActivityUnits"");
        TRUNCATE TABLE businessview.""UserApplicationActivityUnits"";
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserWebsiteActivityUnits
        rowCount = (SELECT count(*) FROM businessview.""UserWebsiteActivityUnits"");
        TRUNCATE TABLE businessview.""UserWebsiteActivityUnits"";
        counterOfDeleted:=counterOfDeleted + rowCount;							 
        -- UserDailyApplicationActivities
        rowCount = (SELECT count(*) FROM businessview.""UserDailyApplicationActivities"");
        TRUNCATE TABLE businessview.""UserDailyApplicationActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserDailyWebsiteActivities
        rowCount = (SELECT count(*) FROM businessview.""UserDailyWebsiteActivities"");
        TRUNCATE TABLE businessview.""UserDailyWebsiteActivities"";
        counterOfDeleted:=counterOfDeleted + rowCount;		
	    -- UserProductivityAlerts
	    rowCount = (SELECT count(*) FROM businessview.""UserProductivityAlerts"");
        TRUNCATE TABLE businessview.""UserProductivityAlerts"";
        counterOfDeleted:=counterOfDeleted + rowCount;	
        RETURN counterOfDeleted;
        END
        $$";

        /// <summary>
        /// Installs the four new definitions; CREATE OR REPLACE overwrites existing functions with
        /// the same name and argument list, so callers keep working without a drop. Passing false
        /// leaves suppressTransaction off, so the statements run inside the migration's
        /// transaction.
        /// </summary>
        public override void Up()
        {
            Sql(CreateFunction_CleanupActivityByDate_v2, false);
            Sql(CreateFunction_CleanupActivityByUser_v2, false);
            Sql(CreateFunction_CleanupActivityRetention_v2, false);
            Sql(CreateFunction_CleanupActivityAll_v2, false);
        }

        /// <summary>
        /// Reverts by running the CREATE OR REPLACE strings kept on AddCleanupDbFunction, which
        /// overwrite the functions installed by Up rather than dropping them; AddCleanupDbFunction
        /// must keep those constants for this rollback to compile.
        /// </summary>
        public override void Down()
        {
            Sql(AddCleanupDbFunction.CreateFunction_CleanupActivityByDate, false);
            Sql(AddCleanupDbFunction.CreateFunction_CleanupActivityByUser, false);
            Sql(AddCleanupDbFunction.CreateFunction_CleanupActivityRetention, false);
            Sql(AddCleanupDbFunction.CreateFunction_CleanupActivityAll, false);
        }
    }

}
