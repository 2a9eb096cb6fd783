/*
 * Replaces the two date-based activity cleanup functions in the businessview schema with versions
 * that take timestamps, and restores the old set on downgrade. Each function deletes from the same
 * seven activity and alert tables and returns the summed count of removed rows. Up runs two
 * scripts that each drop the old overload and then create the new one. Down reverses this and also
 * re-creates the per-user and delete-all cleanup functions through CREATE OR REPLACE. Unquoted
 * function names fold to lower case in PostgreSQL, so CleanupActivityByDate and
 * cleanupactivitybydate name the same function.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class FixForCleanerFunctions : DbMigration
    {
        /// <summary>
        /// Drops cleanupactivitybydate(date, integer) and creates cleanupactivitybydate(timestamp,
        /// integer). The old overload is dropped explicitly because CREATE OR REPLACE with
        /// different argument types adds a second overload instead of replacing it. The DROP fails,
        /// aborting the migration, if no function with exactly that signature exists. Rows are
        /// deleted where the timestamp column lies in the half-open range from start up to start
        /// plus days. With start at midnight of day D and days 2, the end is midnight of D+2, so a
        /// row at 23:59 on D+1 is deleted and one at midnight of D+2 is kept. Zero or negative days
        /// gives an empty range and returns 0.
        /// </summary>
        internal const string CleanActivityByDateFunction =
        @"DROP FUNCTION businessview.cleanupactivitybydate(date, integer);
CREATE OR REPLACE FUNCTION businessview.cleanupactivitybydate(
    starttimestamp timestamp without time zone,
    days integer)
  RETURNS integer AS
$BODY$
DECLARE
        endtimestamp timestamp without time zone;
        counterOfDeleted INT;
        rowCount INT;
 BEGIN
        counterOfDeleted:=0;
        endtimestamp:=(starttimestamp + (days * interval '1 day'));
        -- RawApplicationActivities	 
        DELETE FROM businessview.""RawApplicationActivities"" WHERE ""StartOf"" >= starttimestamp AND ""StartOf"" < endtimestamp;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- RawWebsiteActivities		
        DELETE FROM businessview.""RawWebsiteActivities"" WHERE ""StartOf"" >= starttimestamp AND ""StartOf"" < endtimestamp;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserApplicationActivityUnits
        DELETE FROM businessview.""UserApplicationActivityUnits"" WHERE ""StartOfUnit"" >= starttimestamp AND ""StartOfUnit"" < endtimestamp;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserWebsiteActivityUnits
        DELETE FROM businessview.""UserWebsiteActivityUnits"" WHERE ""StartOfUnit"" >= starttimestamp AND ""StartOfUnit"" < endtimestamp;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;							 
        -- UserDailyApplicationActivities
        DELETE FROM businessview.""UserDailyApplicationActivities"" WHERE ""StartOfUnit"" >= starttimestamp AND ""StartOfUnit"" < endtimestamp;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserDailyWebsiteActivities
        DELETE FROM businessview.""UserDailyWebsiteActivities"" WHERE ""StartOfUnit"" >= starttimestamp AND ""StartOfUnit"" < endtimestamp;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserProductivityAlerts
        DELETE FROM businessview.""UserProductivityAlerts"" WHERE ""CreationDateTime"" >= starttimestamp  AND ""CreationDateTime"" < endtimestamp;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        RETURN counterOfDeleted;
        END
        $BODY$
  LANGUAGE plpgsql VOLATILE
  COST 100;
";
        /// <summary>
        /// Drops cleanupactivityretention(date) and creates cleanupactivityretention(timestamp),
        /// with the same drop-then-create requirement as the by-date script. Every row whose
        /// timestamp is strictly earlier than olderthan is deleted from the seven tables, and the
        /// function returns the total deleted. With olderthan at midnight of day D, a row at 23:59
        /// on D-1 is removed and a row at exactly midnight of D stays. The date version restored by
        /// Down also deletes all of day D.
        /// </summary>
        internal const string CleanActivityByRetentionFunction =
        @"DROP FUNCTION businessview.cleanupactivityretention(date);

CREATE OR REPLACE FUNCTION businessview.cleanupactivityretention(olderthan timestamp without time zone )
  RETURNS integer AS
$BODY$
        DECLARE
        counterOfDeleted INT;
        rowCount INT;
        BEGIN
        counterOfDeleted:=0;
        -- RawApplicationActivities	 
        DELETE FROM businessview.""RawApplicationActivities"" WHERE ""StartOf"" < olderthan;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- RawWebsiteActivities		
        DELETE FROM businessview.""RawWebsiteActivities"" WHERE ""StartOf"" < olderthan;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserApplicationActivityUnits
        DELETE FROM businessview.""UserApplicationActivityUnits"" WHERE ""StartOfUnit"" < olderthan;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        -- UserWebsiteActivityUnits
        DELETE FROM businessview.""UserWebsiteActivityUnits"" WHERE ""StartOfUnit"" < olderthan;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;							 
        -- UserDailyApplicationActivities
        DELETE FROM businessview.""UserDailyApplicationActivities"" WHERE ""StartOfUnit"" < olderthan;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserDailyWebsiteActivities
        DELETE FROM businessview.""UserDailyWebsiteActivities"" WHERE ""StartOfUnit"" <  olderthan;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        -- UserProductivityAlerts
        DELETE FROM businessview.""UserProductivityAlerts"" WHERE ""CreationDateTime"" < olderthan;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	
        RETURN counterOfDeleted;
        END
        $BODY$
  LANGUAGE plpgsql VOLATILE
  COST 100;";

        /// <summary>
        /// Installs the timestamp-based functions. Each script carries its own DROP before its
        /// CREATE, so every drop runs just ahead of the matching create.
        /// </summary>
        public override void Up()
        {
            // After this call, cleanupactivitybydate exists only as the timestamp overload.
            Sql(CleanActivityByDateFunction);
            // Replaces the retention function in the same way; the per-user and delete-all
            // functions are not touched by Up.
            Sql(CleanActivityByRetentionFunction);
        }
        
        /// <summary>
        /// Restores the date-based function set. Each timestamp overload is dropped before its
        /// date-taking replacement is created, because otherwise both overloads would stay defined
        /// side by side.
        /// </summary>
        public override void Down()
        {
            // This must name the exact signature Up created; any mismatch makes the DROP fail and
            // stops the downgrade.
            Sql("DROP FUNCTION businessview.cleanupactivitybydate(timestamp without time zone, integer)");
            // In the date-based version, both the column and the bounds are compared as dates with
            // an inclusive upper bound, so endDate = startingDay + days and the range covers days
            // + 1 calendar days. For startingDay D and days 2, rows from D, D+1 and D+2 are
            // deleted. Days 0 still deletes all of day D, while negative days match nothing.
            Sql(@"CREATE OR REPLACE FUNCTION businessview.CleanupActivityByDate(startingDay DATE, days INT)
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
        $$");

            // Deletes every row belonging to one user from the seven tables and returns the total.
            // The activity tables match on a UserId column, while UserProductivityAlerts matches
            // on User_Id. The quoted column names stay case-sensitive, while the unquoted
            // parameter userId folds to userid, so the two do not collide.
            Sql(@"CREATE OR REPLACE FUNCTION businessview.CleanupActivityByUser(userId INT)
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
        $$");

            // The same signature rule applies as for the by-date drop: the timestamp overload must
            // exist, or the DROP fails and the downgrade stops.
            Sql("DROP FUNCTION businessview.cleanupactivityretention(timestamp without time zone)");
            // In the date-based retention version, a row is deleted when the calendar date of its
            // timestamp falls on or before olderThanDay, so the whole named day is removed too.
            // With olderThanDay D, rows from 00:00 to 23:59 on D are deleted and the first kept
            // row is at midnight of D+1.
            Sql(@"CREATE OR REPLACE FUNCTION businessview.CleanupActivityRetention(olderThanDay DATE)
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
        $$");

            // Empties all seven tables with TRUNCATE and returns how many rows they held. The
            // total is built from a count(*) taken just before each TRUNCATE instead of from GET
            // DIAGNOSTICS, as the other functions do. Unlike the other functions, it takes no
            // argument and applies no filter.
            Sql(@"CREATE OR REPLACE FUNCTION businessview.CleanupActivityAll()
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
        $$");
        }
    }
}
