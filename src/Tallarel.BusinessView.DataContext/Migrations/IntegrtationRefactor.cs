/*
 * An Entity Framework 6 migration that reshapes the PostgreSQL business-view staging tables and
 * swaps the trigger functions that copy timeline activity into them. Up first runs the raw SQL
 * strings held in the constants: it drops one function, creates a view, and installs helper and
 * trigger functions. It then creates the suspended-activity table and adds, relaxes and drops
 * columns on the raw activity tables. Down undoes the column and table changes first. After that
 * it recreates the earlier function bodies inline and drops the view last. The SQL runs through
 * Sql() in call order, so statements that depend on each other must keep their sequence.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class IntegrtationRefactor : DbMigration
    {
        private const string Prerequisites = @"DO $$
        BEGIN

CREATE OR REPLACE FUNCTION businessview.cleanuptestdata()
    RETURNS integer
    LANGUAGE 'plpgsql'
    COST 100
    VOLATILE PARALLEL UNSAFE
AS $BODY$
DECLARE
    counterOfDeleted INT;
    rowCount INT;
BEGIN
    counterOfDeleted:=0;
    -- RawWebsiteActivitySuspendeds	 
    DELETE FROM businessview.""RawWebsiteActivitySuspendeds"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
    -- RawApplicationActivities	 
    DELETE FROM businessview.""RawApplicationActivities"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
    -- RawWebsiteActivities	 
    DELETE FROM businessview.""RawWebsiteActivities"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
    -- applicationstimeline	 
    DELETE FROM public.""applicationstimeline"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
    -- pagestimeline	 
    DELETE FROM public.""pagestimeline"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
    -- file	 
    DELETE FROM public.""file"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
    -- filedictionary	 
    DELETE FROM public.""filedictionary"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
    -- users	 
    DELETE FROM public.""users"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
    -- companydictionary	 
    DELETE FROM public.""companydictionary"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;

    -- UserApplicationActivityUnits	 
    DELETE FROM businessview.""UserApplicationActivityUnits"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;

    -- UserDailyApplicationActivities	 
    DELETE FROM businessview.""UserDailyApplicationActivities"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;

    -- UserDailyWebsiteActivities	 
    DELETE FROM businessview.""UserDailyWebsiteActivities"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;

    -- UserWebsiteActivityUnits	 
    DELETE FROM businessview.""UserWebsiteActivityUnits"";
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
	
	RETURN counterOfDeleted;
END
$BODY$;


END $$ LANGUAGE plpgsql
";
        /// <summary>
        /// View mapping each applicationstimeline row's uniqueid to its executable's display data
        /// through LEFT JOINs, so activities with no matching file still appear. OriginalFileName
        /// falls back to the raw executable name only when both the original file name and product
        /// name are null or empty. For example, originalfilename NULL, productname '' and name
        /// 'App.exe' give 'App.exe'. If no filedictionary row matches, every COALESCE yields '',
        /// while ProductName and Company stay NULL.
        /// </summary>
        internal const string ViewLinkedApplicationActivities = @"CREATE OR REPLACE VIEW businessview.""LinkedApplicationActivities"" AS 
  SELECT a.uniqueid as ""ApplicationActivityId"",
  	CASE WHEN COALESCE(fd.originalfilename,'') = '' AND COALESCE(fd.productname,'') = ''
		THEN COALESCE(fd.name,'')
		ELSE COALESCE(fd.originalfilename,'')
	END as ""OriginalFileName"", 
	fd.productname as ""ProductName"", 
	cd.name as ""Company""
  FROM applicationstimeline a 
  LEFT JOIN public.file f ON f.fileid = a.exeid 
  LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
  LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid;";
        /// <summary>
        /// Trigger function for applicationstimeline that appends one row per qualifying change to
        /// RawApplicationActivities. Rows with count other than 1 or with a timeend are treated as
        /// compacted and skipped. Only users with accounttype 1 and a non-null fitemid are copied.
        /// If no user row matches, the record fields are NULL, so the IF is not true and nothing is
        /// written. It writes on INSERT, and on UPDATE only when length or private changed. TG_OP
        /// goes into Action, and OLD's length and private flag go into OldLength and OldPrivate, so
        /// each row carries the previous values instead of a computed delta. StartOf combines date
        /// and time, reads them as timestamptz in the session zone, and converts to UTC. Length
        /// turns seconds into an interval, so 90 becomes 00:01:30. When both originalfilename and
        /// productname are empty, the name becomes LOWER(TRIM(exename)), so ' Foo.EXE ' gives
        /// 'foo.exe'. Otherwise originalfilename is kept as stored. Returning NEW leaves the
        /// triggering row unchanged.
        /// </summary>
        internal const string ApplicationsTimelineFunction = @"CREATE OR REPLACE FUNCTION public.func_trig_applicationstimeline_synchronize_to_bv()
    RETURNS trigger
    LANGUAGE 'plpgsql'
    COST 100
    VOLATILE NOT LEAKPROOF
AS $BODY$
DECLARE
	_user_record RECORD;
	_application_record RECORD;
	_originalfilename TEXT; 
BEGIN
	IF (NEW.count != 1 ) OR (NEW.timeend IS NOT NULL) THEN 
        ------ compacted activity 
        RETURN NEW; 
    END IF;
	SELECT id, accounttype, fitemid FROM PUBLIC.users WHERE id=NEW.userid INTO _user_record;
	IF (_user_record.accounttype =1 ) 
			AND (_user_record.fitemid IS NOT NULL) 
			AND (
				TG_OP='INSERT' OR 
				(
					TG_OP='UPDATE' AND (NEW.length <> OLD.length OR NEW.private != OLD.private)
				)
			)
			THEN
		
		SELECT fd.originalfilename,
			fd.productname as productname,
			fd.description as description,
			cd.name as companyname,
			fd.name as exename,
			fd.iconhash as iconhash
		FROM public.file f
		LEFT JOIN public.filedictionary fd ON  f.filedictionaryid = fd.filedictionaryid 
		LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid
		WHERE f.fileid= NEW.exeid INTO _application_record;
		 
		_originalfilename = COALESCE(_application_record.originalfilename,'');
		IF (_originalfilename='') AND (COALESCE(_application_record.productname,'')='') THEN 
			_originalfilename =  LOWER(TRIM(COALESCE(_application_record.exename,'')));						
		END IF;
		
		INSERT INTO businessview.""RawApplicationActivities""(
				""UserId"", 
				""StartOf"", 
				""Length"", 
				""OriginalFileName"",
				""ProductName"",
				""Company"",
				""Description"", 
				""Title"",
				""IconHash"",
				""Private"",
				""Action"",
				""OldLength"",
				""OldPrivate"",
				""ApplicationActivityId""
		 ) VALUES (
		 	 	_user_record.fitemid,--""UserId""
				((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',--""StartOf""
				NEW.length* (INTERVAL '1 second' ),--""Length""
				_originalfilename,--""OriginalFileName""
				_application_record.productname,--""ProductName""
				_application_record.companyname,--""Company""
				COALESCE(_application_record.description,''),--""Description""
				NEW.titles::TEXT,--""Title""
				_application_record.iconhash,--""IconHash""
				NEW.private,--""Private""
				TG_OP,--""Action
				OLD.length* (INTERVAL '1 second' ),--""OldLength""
				OLD.private,--""OldPrivate""
				NEW.uniqueid--""ApplicationActivityId""
		 );		 
	END IF;
	RETURN NEW;
END;
$BODY$;";
        /// <summary>
        /// Trigger function for pagestimeline with the same compacted-row and user gating as the
        /// application trigger. Unlike that trigger, it inserts on every INSERT or UPDATE that
        /// passes the gating and does not check whether length or private changed. Host is the
        /// lower-cased, trimmed web address, or '' when no webaddresses row matches. Title falls
        /// back from the page title to the address and then to ''. ApplicationActivityId copies
        /// applicationstimelineuniqueid, which links the page to its parent application activity
        /// row. Action, OldLength and OldPrivate record the operation and prior values in the same
        /// way as the application trigger.
        /// </summary>
        internal const string PagesTimelineFunction = @"CREATE OR REPLACE FUNCTION public.func_trig_pagestimeline_synchronize_to_bv()
    RETURNS trigger
    LANGUAGE 'plpgsql'
    COST 100
    VOLATILE NOT LEAKPROOF
AS $BODY$
DECLARE 
	_user_record RECORD;
	_webaddresses_record RECORD;
	_application_record RECORD;
BEGIN
	IF (NEW.count != 1 ) OR (NEW.timeend IS NOT NULL) THEN 
        ------ compacted activity 
        RETURN NEW; 
    END IF;
	SELECT id, accounttype, fitemid FROM PUBLIC.users WHERE id=NEW.userid INTO _user_record;
	IF (_user_record.accounttype =1 ) AND (_user_record.fitemid IS NOT NULL) THEN	
		SELECT faviconhash, address FROM public.webaddresses WHERE id = NEW.addressid INTO _webaddresses_record;
		
		INSERT INTO businessview.""RawWebsiteActivities""(
			""UserId"", 
			""StartOf"", 
			""Length"",
			""Host"",
			""Title"",
			""IconHash"",
			""ApplicationActivityId"",
			""Private"",
			""Action"",
			""OldLength"",
			""OldPrivate""
		) VALUES (
			_user_record.fitemid,--""UserId""
			((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',--""StartOf""
			NEW.length* (INTERVAL '1 second' ),--""Length""
			LOWER(TRIM(COALESCE(_webaddresses_record.address,''))),--""Host""
			COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''), --""Title""				
			_webaddresses_record.faviconhash,--""IconHash""
			NEW.applicationstimelineuniqueid,--""ApplicationActivityId""
			NEW.private,--""Private""
			TG_OP,--""Action
			OLD.length* (INTERVAL '1 second' ),--""OldLength""
			OLD.private--""OldPrivate""
		);
	END IF;	
	RETURN NEW;
END;
$BODY$;";
        /// <summary>
        /// Deletes three kinds of rows older than the olderthan cutoff and returns the total row
        /// count. These are suspended website rows by StartOf, handled HandlerEvents by
        /// CreationDate, and handled BusEvents that no longer have any HandlerEvents row. The USING
        /// self-join with a LEFT JOIN and h.Id IS NULL is an anti-join. The condition e.Id =
        /// BusEvents.Id ties the alias back to the row being deleted. Handler rows are removed
        /// before bus events, so an event whose only handler row was just deleted becomes eligible
        /// in the same call. For example, an old handled event with one old handled handler row
        /// deletes both and adds 2. An unhandled handler row keeps its event.
        /// </summary>
        internal const string CleanupTechnicalDataFunction = @"CREATE OR REPLACE FUNCTION businessview.cleanuptechnicaldata(olderthan timestamp without time zone)
    RETURNS integer
    LANGUAGE 'plpgsql'
    COST 100
    VOLATILE PARALLEL UNSAFE
AS $BODY$
DECLARE
    counterOfDeleted INT;
    rowCount INT;
BEGIN
    counterOfDeleted:=0;
    -- RawWebsiteActivitySuspendeds	 
    DELETE FROM businessview.""RawWebsiteActivitySuspendeds"" WHERE ""StartOf"" < olderthan;
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
	
    -- HandlerEvents		
    DELETE FROM businessview.""HandlerEvents"" WHERE ""CreationDate"" < olderthan AND ""Handled"" = True;
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
	
    -- BusEvents
	DELETE FROM businessview.""BusEvents""
	USING businessview.""BusEvents"" e
	LEFT JOIN businessview.""HandlerEvents"" h ON e.""Id"" = h.""EventId""
	WHERE h.""Id"" IS NULL AND e.""Id"" = ""BusEvents"".""Id""
	  AND e.""CreationDate"" < olderthan AND e.""Handled"" = True;
    GET DIAGNOSTICS rowCount = ROW_COUNT;
    counterOfDeleted:=counterOfDeleted + rowCount;
    
	RETURN counterOfDeleted;
END
$BODY$;";
        
        public override void Up()
        {
            Sql(@"DROP FUNCTION businessview.refreshsuspendedrawwebsiteactivities()");
            // Uses CREATE OR REPLACE, so rerunning it over an existing view with the same columns
            // succeeds.
            Sql(ViewLinkedApplicationActivities);
            // Creates the test-data cleanup function. Running the migration does not call it.
            Sql(Prerequisites);
            // Replaces the application trigger function by name, so any trigger already bound to
            // it starts using this body with no trigger DDL.
            Sql(ApplicationsTimelineFunction);
            // Replaces the page trigger function in the same way, keeping existing trigger
            // bindings.
            Sql(PagesTimelineFunction);
            // Installs the age-based cleanup. Its first DELETE targets the table created by the
            // next call, which plpgsql resolves only at execution.
            Sql(CleanupTechnicalDataFunction);
            // Staging table with the same shape as the reworked RawWebsiteActivities plus an
            // identity key. Length uses time with precision 6, which keeps microseconds. OldLength
            // and OldPrivate are nullable, while Host and ApplicationActivityId are required. The
            // index on ApplicationActivityId supports lookups by parent application activity.
            CreateTable(
                "businessview.RawWebsiteActivitySuspendeds",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UserId = c.Int(nullable: false),
                        StartOf = c.DateTime(nullable: false),
                        Length = c.Time(nullable: false, precision: 6),
                        Host = c.String(nullable: false),
                        Title = c.String(),
                        IconHash = c.String(),
                        ApplicationActivityId = c.Guid(nullable: false),
                        Private = c.Boolean(nullable: false),
                        Action = c.String(),
                        OldLength = c.Time(precision: 6),
                        OldPrivate = c.Boolean(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.ApplicationActivityId);
            
            // The four new columns are nullable, so existing rows receive NULL and no default is
            // needed.
            AddColumn("businessview.RawApplicationActivities", "Action", c => c.String());
            AddColumn("businessview.RawApplicationActivities", "OldLength", c => c.Time(precision: 6));
            AddColumn("businessview.RawApplicationActivities", "OldPrivate", c => c.Boolean());
            // A nullable Guid that the new application trigger fills from NEW.uniqueid. Rows
            // written before this migration keep NULL.
            AddColumn("businessview.RawApplicationActivities", "ApplicationActivityId", c => c.Guid());
            // Gives website rows the same Action and OldLength audit columns as application rows.
            AddColumn("businessview.RawWebsiteActivities", "Action", c => c.String());
            AddColumn("businessview.RawWebsiteActivities", "OldLength", c => c.Time(precision: 6));
            // Nullable like OldLength, since only updates have a prior private flag.
            AddColumn("businessview.RawWebsiteActivities", "OldPrivate", c => c.Boolean());
            // String() without nullable:false makes these columns nullable. The new trigger can
            // write NULL Title from NEW.titles and NULL ProductName or Company when the LEFT JOINs
            // find no dictionary row, which NOT NULL columns would reject.
            AlterColumn("businessview.RawApplicationActivities", "Title", c => c.String());
            AlterColumn("businessview.RawApplicationActivities", "OriginalFileName", c => c.String());
            AlterColumn("businessview.RawApplicationActivities", "ProductName", c => c.String());
            AlterColumn("businessview.RawApplicationActivities", "Company", c => c.String());
            // The page trigger's Title COALESCE always yields a value, but this column is relaxed
            // to match the application table.
            AlterColumn("businessview.RawWebsiteActivities", "Title", c => c.String());
            // The new page trigger no longer writes application names, so these three columns are
            // dropped. Any data in them is lost.
            DropColumn("businessview.RawWebsiteActivities", "OriginalFileName");
            DropColumn("businessview.RawWebsiteActivities", "ProductName");
            DropColumn("businessview.RawWebsiteActivities", "Company");
            DropColumn("businessview.RawWebsiteActivities", "Suspended");
        }
        
        /// <summary>
        /// Reverses Up: schema first, then earlier function bodies, then the view. The two cleanup
        /// functions and the new table's contents are not restored.
        /// </summary>
        public override void Down()
        {
            // Restores these columns as non-nullable.
            AddColumn("businessview.RawWebsiteActivities", "Suspended", c => c.Boolean(nullable: false));
            AddColumn("businessview.RawWebsiteActivities", "Company", c => c.String(nullable: false));
            AddColumn("businessview.RawWebsiteActivities", "ProductName", c => c.String(nullable: false));
            AddColumn("businessview.RawWebsiteActivities", "OriginalFileName", c => c.String(nullable: false));
            DropIndex("businessview.RawWebsiteActivitySuspendeds", new[] { "ApplicationActivityId" });
            // Setting NOT NULL fails in PostgreSQL if any existing row holds NULL in the column,
            // for example ProductName written by the newer trigger.
            AlterColumn("businessview.RawWebsiteActivities", "Title", c => c.String(nullable: false));
            AlterColumn("businessview.RawApplicationActivities", "Company", c => c.String(nullable: false));
            AlterColumn("businessview.RawApplicationActivities", "ProductName", c => c.String(nullable: false));
            AlterColumn("businessview.RawApplicationActivities", "OriginalFileName", c => c.String(nullable: false));
            AlterColumn("businessview.RawApplicationActivities", "Title", c => c.String(nullable: false));
            // Removes the audit columns added in Up, along with any values they hold.
            DropColumn("businessview.RawWebsiteActivities", "OldPrivate");
            DropColumn("businessview.RawWebsiteActivities", "OldLength");
            DropColumn("businessview.RawWebsiteActivities", "Action");
            DropColumn("businessview.RawApplicationActivities", "ApplicationActivityId");
            DropColumn("businessview.RawApplicationActivities", "OldPrivate");
            DropColumn("businessview.RawApplicationActivities", "OldLength");
            DropColumn("businessview.RawApplicationActivities", "Action");
            // Drops the staging table and all rows in it.
            DropTable("businessview.RawWebsiteActivitySuspendeds");
            // Recreates the refresh function. For each RawWebsiteActivities row flagged Suspended
            // with an ApplicationActivityId, it joins the matching applicationstimeline row. It
            // then fills lower-cased, trimmed name, product and company, clears the flag, and
            // returns how many rows it processed. Rows whose application activity still does not
            // exist drop out of the inner JOIN and stay suspended. For example, two suspended rows
            // with one now-present parent return 1.
            Sql(@"CREATE OR REPLACE FUNCTION businessview.refreshsuspendedrawwebsiteactivities()
  RETURNS integer AS
$BODY$
DECLARE
	_activated INT;
	_application_record RECORD;
	_originalfilename TEXT; 
	_productname TEXT; 
	_companyname TEXT;	
        BEGIN
		_activated = 0; 
		FOR _application_record IN 
			SELECT 	rwa.""Id"" as id,
				fd.originalfilename as originalfilename,
				fd.productname as productname, 
				cd.name as companyname,
				fd.name as exename,
				fd.iconhash as iconhash,
				a.id as applicationtimelineid
				FROM businessview.""RawWebsiteActivities"" rwa JOIN applicationstimeline a ON a.uniqueid = rwa.""ApplicationActivityId"" 
				LEFT JOIN public.file f ON f.fileid = a.exeid 
				LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				WHERE rwa.""Suspended"" IS TRUE AND rwa.""ApplicationActivityId"" IS NOT NULL 
		LOOP 
			_activated = _activated  + 1 ; 
			
			_originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
			_productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
			_companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));
			IF (_originalfilename='') AND (_productname='') THEN 
				_originalfilename =  LOWER(TRIM(COALESCE(_application_record.exename,'')));						
			END IF;			
			
			UPDATE businessview.""RawWebsiteActivities""  
			SET 
				""OriginalFileName"" = _originalfilename,
				""ProductName""=_productname,
				""Company""=_companyname,		
				""Suspended"" = False  
			WHERE  
				""Id""	 = _application_record.id;		
		END LOOP;
		RETURN  _activated;    
        END
        $BODY$
  LANGUAGE plpgsql VOLATILE
  COST 100;");
            // Restores a delta-style application trigger. INSERT writes one full row. On UPDATE, a
            // change of private from false to true first writes a negative copy of the old length
            // as non-private, then a positive copy as private. A length-delta row always follows.
            // For example, OLD 60 and NEW 90 seconds give a row starting 60s after the activity
            // start with length 30s. Shrinking from 90 to 60 starts at +60s with length -30s. A
            // private-only change reaches the ELSE branch and writes a zero-length row.
            // Afterwards, any suspended website rows pointing at NEW.uniqueid receive the names
            // and are unsuspended. Title falls back to name, product and company joined by spaces.
            Sql(@"CREATE OR REPLACE FUNCTION public.func_trig_applicationstimeline_synchronize_to_bv()
    RETURNS trigger
    LANGUAGE 'plpgsql'
    COST 100
AS $BODY$
DECLARE 
	_application_record RECORD;
	_user_record RECORD;
	_originalfilename TEXT; 
	_productname TEXT; 
	_companyname TEXT;	 
	_description TEXT;
	_titles TEXT;   
	_iconhash TEXT;
	_suspended_website_activities_count INTEGER;
BEGIN
    IF (NEW.count != 1 ) OR (NEW.timeend IS NOT NULL) THEN 
        ------ compacted activity 
        RETURN NEW;   
    END IF;
	SELECT * FROM PUBLIC.users WHERE id=NEW.userid INTO _user_record;
	IF (_user_record.accounttype =1 ) AND ( _user_record.fitemid IS NOT NULL )   THEN 
		SELECT 
			fd.originalfilename as originalfilename,
			fd.productname as productname, 
			fd.description as description,
			cd.name as companyname,
			fd.name as exename,
			fd.iconhash as iconhash
			FROM public.file f 
			LEFT JOIN public.filedictionary fd ON  f.filedictionaryid = fd.filedictionaryid 
			LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
			WHERE f.fileid= NEW.exeid INTO _application_record; 

		_iconhash = _application_record.iconhash;
		_originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
		_productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
		_companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));
		_description = TRIM(COALESCE(_application_record.description,''));
		
		IF (_originalfilename='') AND (_productname='') THEN 
			_originalfilename =  LOWER(TRIM(COALESCE(_application_record.exename,'')));						
		END IF;

		_titles = COALESCE(NEW.titles::TEXT,_originalfilename||' '||_productname||' '||_companyname,'');
			            		    
		IF TG_OP='INSERT' THEN 
			INSERT INTO businessview.""RawApplicationActivities""(
				""UserId"", 
				""StartOf"", 
				""Length"", 
				""OriginalFileName"",
				""ProductName"",
				""Company"",
				""Description"", 
				""Title"",
				""IconHash"",
				""Private""
			)
			VALUES (
				_user_record.fitemid, 
				((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',
				NEW.length* (INTERVAL '1 second' ), 
				_originalfilename,
				_productname,
				_companyname,
				_description,
				_titles,
				_iconhash,
				NEW.private
			);
		END IF;
		IF (TG_OP='UPDATE')AND((NEW.length <> OLD.length) OR (NEW.private != OLD.private)) THEN
			--- when work activity became private thne generate copy of activity with negative time and insert again with private field set 
			IF (NEW.private IS TRUE) AND (OLD.private IS FALSE) THEN
				INSERT INTO businessview.""RawApplicationActivities""(
				""UserId"", 
				""StartOf"", 
				""Length"", 
				""OriginalFileName"",
				""ProductName"",
				""Company"",
				""Description"", 
				""Title"",
				""IconHash"",
				""Private""
				)
				VALUES (
				_user_record.fitemid, 
				((OLD.date + OLD.time)::timestamp with time zone) at time zone 'utc',
				(OLD.length * -1)* (INTERVAL '1 second' ), 
				_originalfilename,
				_productname,
				_companyname,
				_description,
				_titles,
				_iconhash,
				false
				);		
				INSERT INTO businessview.""RawApplicationActivities""(
				""UserId"", 
				""StartOf"", 
				""Length"", 
				""OriginalFileName"",
				""ProductName"",
				""Company"",
				""Description"", 
				""Title"",
				""IconHash"",
				""Private""
				)
				VALUES (
				_user_record.fitemid, 
				((OLD.date + OLD.time)::timestamp with time zone) at time zone 'utc',
				(OLD.length )* (INTERVAL '1 second' ), 
				_originalfilename,
				_productname,
				_companyname,
				_description,
				_titles,
				_iconhash,
				true
				);						
			END IF;		
			
			IF NEW.length > OLD.length THEN 
				INSERT INTO businessview.""RawApplicationActivities""(
				""UserId"", 
				""StartOf"", 
				""Length"", 
				""OriginalFileName"",
				""ProductName"",
				""Company"",
				""Description"", 
				""Title"",
				""IconHash"",
				""Private""
				)
				VALUES (
				_user_record.fitemid, 
				((NEW.date + NEW.time+ (INTERVAL '1 second' ) * OLD.length)::timestamp with time zone) at time zone 'utc',
				(NEW.length - OLD.length)* (INTERVAL '1 second' ), 
				_originalfilename,
				_productname,
				_companyname,
				_description,
				_titles,
				_iconhash,
				NEW.private
				);
			ELSE 
				INSERT INTO businessview.""RawApplicationActivities""(
				""UserId"", 
				""StartOf"", 
				""Length"", 
				""OriginalFileName"",
				""ProductName"",
				""Company"",
				""Description"",
				""Title"",
				""IconHash"",
				""Private""
				)
				VALUES (
				_user_record.fitemid, 
				((NEW.date + NEW.time+ (INTERVAL '1 second' ) * NEW.length)::timestamp with time zone) at time zone 'utc',
				(NEW.length - OLD.length)* (INTERVAL '1 second' ), 
				_originalfilename,
				_productname,
				_companyname,
				_description,
				_titles,
				_iconhash,
				NEW.private	
				);					
			END IF;
		END IF;
		SELECT 
			COUNT(*) 
			FROM businessview.""RawWebsiteActivities""  
			WHERE  
			""Suspended"" IS TRUE AND 
			""ApplicationActivityId""	 = NEW.uniqueid INTO _suspended_website_activities_count; 
		IF _suspended_website_activities_count>0 THEN 
			UPDATE businessview.""RawWebsiteActivities""  
			SET 
				""OriginalFileName"" = _originalfilename,
				""ProductName""=_productname,
				""Company""=_companyname,		
				""Suspended"" = False  
			WHERE  
				""Suspended"" IS TRUE AND 
				""ApplicationActivityId""	 = NEW.uniqueid		;
				
		END IF;
	END IF;

	RETURN NEW;
END;
$BODY$;");
            Sql(@"CREATE OR REPLACE FUNCTION public.func_trig_pagestimeline_synchronize_to_bv()
    RETURNS trigger
    LANGUAGE 'plpgsql'
    COST 100
AS $BODY$
DECLARE 
	_webaddress_id INTEGER; 
	_webaddresses_record RECORD;
	_application_record RECORD;
	_user_record RECORD;
	_originalfilename TEXT; 
	_productname TEXT; 
	_companyname TEXT;	
	_iconhash TEXT;
	_is_suspended BOOLEAN;
BEGIN
	_is_suspended = FALSE;
    IF (NEW.count != 1 ) OR (NEW.timeend IS NOT NULL) THEN 
        ------ compacted activity 
        RETURN NEW;   
    END IF;
	SELECT * FROM PUBLIC.users 
		WHERE id=NEW.userid INTO _user_record;
	IF (_user_record.accounttype =1 ) AND ( _user_record.fitemid IS NOT NULL )   THEN 

		SELECT 	fd.originalfilename as originalfilename,
			fd.productname as productname, 
			cd.name as companyname,
			fd.name as exename,
                        fd.iconhash as iconhash,
                        a.id as applicationtimelineid
			FROM applicationstimeline a 
			LEFT JOIN public.file f ON f.fileid = a.exeid 
			LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
			LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
			WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;	
						
		_originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
		_productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
		_companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));

		_is_suspended = (_application_record.applicationtimelineid IS NULL) AND (NEW.applicationstimelineuniqueid IS NOT NULL );
                
		IF (_originalfilename='') AND (_productname='') THEN 
			_originalfilename =  LOWER(TRIM(COALESCE(_application_record.exename,'')));						
		END IF;
	
		SELECT * FROM public.webaddresses WHERE id = NEW.addressid INTO _webaddresses_record; 
                _iconhash = _webaddresses_record.faviconhash;
					
		IF TG_OP='INSERT' THEN                        										
			INSERT INTO businessview.""RawWebsiteActivities""(
				""UserId"", 
				""StartOf"", 
				""Length"", 
				""Host"",
				""Title"",
				""OriginalFileName"",
				""ProductName"",
				""Company"",
				""IconHash"",
				""Suspended"",
				""ApplicationActivityId"",
				""Private""
				)
			VALUES (
				_user_record.fitemid, 
				((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',
				NEW.length* (INTERVAL '1 second' ), 
				LOWER(TRIM(COALESCE(_webaddresses_record.address,''))),
				COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
				_originalfilename,
				_productname,
				_companyname,
				_iconhash,
				_is_suspended, 
				NEW.applicationstimelineuniqueid,
				NEW.private
			    );
		END IF;
		IF (TG_OP='UPDATE')AND((NEW.length <> OLD.length) OR (NEW.private<> OLD.private)) THEN 	
			--- when work activity became private thne generate copy of activity with negative time and insert again with private field set 
			IF (NEW.private IS TRUE) AND (OLD.private IS FALSE) THEN			
				INSERT INTO businessview.""RawWebsiteActivities""(
					""UserId"", 
					""StartOf"", 
					""Length"", 
					""Host"",
					""Title"",
					""OriginalFileName"",
					""ProductName"",
					""Company"",
					""IconHash"",
					""Suspended"",
					""ApplicationActivityId"",
				    ""Private""
					)
				VALUES (
					_user_record.fitemid, 
					((OLD.date + OLD.time)::timestamp with time zone) at time zone 'utc',
					(OLD.length * -1)* (INTERVAL '1 second' ),
					_webaddresses_record.address,
					COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
					_originalfilename,
					_productname,
					_companyname,
					_iconhash,
					_is_suspended, 
					NEW.applicationstimelineuniqueid,
				    false
				);
				INSERT INTO businessview.""RawWebsiteActivities""(
					""UserId"", 
					""StartOf"", 
					""Length"", 
					""Host"",
					""Title"",
					""OriginalFileName"",
					""ProductName"",
					""Company"",
					""IconHash"",
					""Suspended"",
					""ApplicationActivityId"",
				    ""Private""
					)
				VALUES (
					_user_record.fitemid, 
					((OLD.date + OLD.time)::timestamp with time zone) at time zone 'utc',
					(OLD.length )* (INTERVAL '1 second' ),
					_webaddresses_record.address,
					COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
					_originalfilename,
					_productname,
					_companyname,
					_iconhash,
					_is_suspended, 
					NEW.applicationstimelineuniqueid,
				    true
				);		  			
			END IF;

			IF NEW.length != OLD.length THEN 			
				IF NEW.length > OLD.length THEN 								
					INSERT INTO businessview.""RawWebsiteActivities""(
					""UserId"", 
					""StartOf"", 
					""Length"", 
					""Host"",
					""Title"",
					""OriginalFileName"",
					""ProductName"",
					""Company"",
					""IconHash"",
					""Suspended"",
					""ApplicationActivityId"",
				    ""Private""
				)
					VALUES (
					_user_record.fitemid, 
					((NEW.date + NEW.time+ (INTERVAL '1 second' ) * OLD.length)::timestamp with time zone) at time zone 'utc',
					(NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					_webaddresses_record.address,
					COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
					_originalfilename,
					_productname,
					_companyname,
					_iconhash,
					_is_suspended, 
					NEW.applicationstimelineuniqueid,
				    NEW.private
				);
				ELSE 
					INSERT INTO businessview.""RawWebsiteActivities""(
						""UserId"", 
						""StartOf"", 
						""Length"", 
						""Host"",
						""Title"",
						""OriginalFileName"",
						""ProductName"",
						""Company"",
						""IconHash"",
						""Suspended"",
						""ApplicationActivityId"",
				        ""Private""
					)
					VALUES (
						_user_record.fitemid, 
						((NEW.date + NEW.time+ (INTERVAL '1 second' ) * NEW.length)::timestamp with time zone) at time zone 'utc',
						(NEW.length - OLD.length)* (INTERVAL '1 second' ), 
						_webaddresses_record.address,
						COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
						_originalfilename,
						_productname,
						_companyname,
						_iconhash,
						_is_suspended, 
						NEW.applicationstimelineuniqueid,
    				    NEW.private
					);					

				END IF;
			END IF;
		END IF;
	END IF;            
	
	RETURN NEW;
END;
$BODY$");
            // IF EXISTS lets Down finish even if the view created in Up was already dropped. It
            // runs last, after the functions are restored.
            Sql(@"DROP VIEW IF EXISTS businessview.""LinkedApplicationActivities"";");
        }
    }
}
