/*
 * Installs four PL/pgSQL functions in the businessview schema that remove activity data from the
 * same six tables: raw application and website activities, per-user activity units, and daily
 * activities. Each function returns the total number of rows it removed across those tables. The
 * functions differ only in which rows they pick: a date window, one user, a cutoff day, or
 * everything. Up runs the four stored CREATE scripts through Sql, and Down drops the functions
 * again. The other half of this partial class supplies the migration Id and the resource-held
 * target model through IMigrationMetadata.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddCleanupDbFunction : DbMigration
    {
        /// <summary>
        /// Builds the end of the window as startingDay plus days whole days, and both ends are
        /// inclusive. For example, days = 0 clears only startingDay, while days = 2 clears
        /// startingDay and the two days after it, three calendar days in all. StartOf and
        /// StartOfUnit are cast to date, so the time of day is ignored. After each DELETE, GET
        /// DIAGNOSTICS reads that statement's ROW_COUNT, which is added to the running total.
        /// </summary>
        internal static readonly string CreateFunction_CleanupActivityByDate =
        @"CREATE OR REPLACE FUNCTION businessview.CleanupActivityByDate(startingDay DATE, days INT)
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
        RETURN counterOfDeleted;
        END
        $$";
        /// <summary>
        /// The quoted "UserId" names the case-sensitive column. The unquoted userId folds to
        /// lowercase and refers to the parameter, so each WHERE compares the column with the
        /// argument. All six tables are filtered by that one column, and the per-statement
        /// ROW_COUNT values are summed into the returned total.
        /// </summary>
        internal static readonly string CreateFunction_CleanupActivityByUser =
        @"CREATE OR REPLACE FUNCTION businessview.CleanupActivityByUser(userId INT)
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
        RETURN counterOfDeleted;
        END
        $$";
        /// <summary>
        /// Despite the parameter name, the comparison is &lt;=, so rows dated on olderThanDay
        /// itself are deleted as well. For a cutoff day D, every row whose date part is D or
        /// earlier goes. As in the other functions, the raw tables are matched on StartOf and the
        /// unit and daily tables on StartOfUnit.
        /// </summary>
        internal static readonly string CreateFunction_CleanupActivityRetention =
@"CREATE OR REPLACE FUNCTION businessview.CleanupActivityRetention(olderThanDay DATE)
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
        RETURN counterOfDeleted;
        END
        $$";
        /// <summary>
        /// TRUNCATE gives no row count, so each table is counted with count(*) just before it is
        /// emptied. That count is what gets added to the total. The function takes no arguments and
        /// leaves all six tables empty.
        /// </summary>
        internal static readonly string CreateFunction_CleanupActivityAll =
@"CREATE OR REPLACE FUNCTION businessview.CleanupActivityAll()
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
        RETURN counterOfDeleted;
        END
        $$";

        /// <summary>
        /// Each call queues one SQL batch that the migration runner executes against the database.
        /// </summary>
        public override void Up()
        {
            // CREATE OR REPLACE lets these scripts run even when a function with the same
            // signature already exists, replacing its body. The four functions do not call each
            // other, so the order of these calls carries no dependency.
            Sql(CreateFunction_CleanupActivityByDate);
            Sql(CreateFunction_CleanupActivityByUser);
            Sql(CreateFunction_CleanupActivityRetention);
            Sql(CreateFunction_CleanupActivityAll);
        }
        
        /// <summary>
        /// Reverses Up by removing each of the four functions it created, leaving the six tables
        /// and their data untouched.
        /// </summary>
        public override void Down()
        {
            // The statements give only the function name with no argument list, so each one relies
            // on that name identifying a single function in the schema.
            Sql(@"DROP FUNCTION businessview.CleanupActivityByDate");
            Sql(@"DROP FUNCTION businessview.CleanupActivityByUser");
            Sql(@"DROP FUNCTION businessview.CleanupActivityRetention");
            Sql(@"DROP FUNCTION businessview.CleanupActivityAll");
        }
    }
}
