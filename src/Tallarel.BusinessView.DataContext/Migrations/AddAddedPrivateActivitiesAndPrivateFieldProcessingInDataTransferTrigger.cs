/*
 * Migrates a PostgreSQL database so that application and website activity can carry a private
 * flag, and so that private time has a table of its own. Up creates PrivateActivityUnits and adds
 * a non-null Private column to RawApplicationActivities and RawWebsiteActivities. It then replaces
 * five functions: two trigger functions that copy timeline rows into those raw tables, and three
 * cleanup functions that delete activity by date range, by user or by age. The function bodies Up
 * installs are held in constants. Down drops the new schema objects and re-creates all five
 * functions inline, with bodies that neither write Private nor touch PrivateActivityUnits.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class AddAddedPrivateActivitiesAndPrivateFieldProcessingInDataTransferTrigger : DbMigration
    {

        /// <summary>
        /// Trigger body that copies the row that fired it into
        /// businessview.RawApplicationActivities. It returns NEW untouched unless count is 1 and
        /// timeend is null. It also copies nothing unless the matching user has accounttype 1 and a
        /// non-null fitemid, and that fitemid, not the timeline userid, is stored as UserId. Names
        /// from the file and dictionary tables, found by exeid, are trimmed, lower-cased and turned
        /// from null to empty text; description is only trimmed. When titles is null, Title joins
        /// the three names with spaces, so 'a.exe', '' and 'b' give 'a.exe  b'.
        /// </summary>
        internal const String ApplicationsTimelineFunction =
        @"CREATE OR REPLACE FUNCTION public.func_trig_applicationstimeline_synchronize_to_bv()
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
				""ApplicationActivityId""	 = NEW.uniqueid				;
				
		END IF;
	END IF;

	RETURN NEW;
END;
$BODY$;"; 


        /// <summary>
        /// Trigger body that copies the firing page row into businessview.RawWebsiteActivities,
        /// using the same count, timeend and user filters as the application trigger. Names come
        /// from the applicationstimeline row whose uniqueid equals applicationstimelineuniqueid.
        /// Host, IconHash and the address fallback for Title come from webaddresses by addressid.
        /// Suspended is true when the page names an application row that is not found, which leaves
        /// the names empty. The application trigger later fills those names and clears Suspended
        /// once a row with that uniqueid is copied. Title falls back from title to address to empty
        /// text.
        /// </summary>
        internal const String PagesTimelineFunction =
        @"CREATE OR REPLACE FUNCTION public.func_trig_pagestimeline_synchronize_to_bv()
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
$BODY$";


        /// <summary>
        /// Creates a function that deletes rows from eight businessview tables in the half-open
        /// range from starttimestamp to starttimestamp plus days days. It returns the total
        /// deleted, summed from ROW_COUNT after each DELETE. Raw tables are filtered on StartOf,
        /// unit and daily tables on StartOfUnit, and alerts on CreationDateTime. With days 7, a row
        /// stamped exactly seven days after the start is kept. With days of zero or less the range
        /// is empty and the function returns 0. An error in any DELETE aborts the calling
        /// statement, so the earlier deletes in the same call are rolled back with it.
        /// </summary>
        internal const String CleanupActivityByDate = @"
CREATE OR REPLACE FUNCTION businessview.cleanupactivitybydate(
	starttimestamp timestamp without time zone,
	days integer)
    RETURNS integer
    LANGUAGE 'plpgsql'
    COST 100
    VOLATILE PARALLEL UNSAFE
AS $BODY$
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
        -- PrivateActivityUnits
	    DELETE FROM businessview.""PrivateActivityUnits"" WHERE ""StartOfUnit"" >= starttimestamp  AND ""StartOfUnit"" < endtimestamp;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;
        RETURN counterOfDeleted;
        END
$BODY$;";


        /// <summary>
        /// Creates a function that deletes every row for one user id from the same eight tables and
        /// returns the summed ROW_COUNT. Alerts are matched on their User_Id column and the other
        /// seven tables on UserId. The id is compared with these columns as given, and in the raw
        /// tables the triggers store users.fitemid as UserId, not the users row id.
        /// </summary>
        internal const String CleanupActivityByUser = @"
CREATE OR REPLACE FUNCTION businessview.cleanupactivitybyuser(
	userid integer)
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
		
		DELETE FROM businessview.""PrivateActivityUnits"" WHERE ""UserId"" = userId;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;	 
        RETURN counterOfDeleted;
        END
$BODY$;
";

        /// <summary>
        /// Creates the retention function. It deletes rows strictly older than olderthan from the
        /// same eight tables, uses the same date column per table as the date-range function, and
        /// returns the total count. A row stamped exactly at olderthan is kept.
        /// </summary>
        internal const String CleanupActivityByRetention = @"CREATE OR REPLACE FUNCTION businessview.cleanupactivityretention(
	olderthan timestamp without time zone)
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
        -- PrivateActivityUnits
        DELETE FROM businessview.""PrivateActivityUnits"" WHERE ""StartOfUnit"" < olderthan;
        GET DIAGNOSTICS rowCount = ROW_COUNT;
        counterOfDeleted:=counterOfDeleted + rowCount;		
        RETURN counterOfDeleted;
        END
$BODY$;
";


        /// <summary>
        /// Works in a set order. The new table and both Private columns are created before any
        /// function body is replaced, so that the triggers' inserts into Private and the cleanup
        /// deletes from PrivateActivityUnits find their targets as soon as the new bodies are in
        /// place.
        /// </summary>
        public override void Up()
        {
            // Table for private time: an identity Id plus UserId, StartOfUnit and Duration, all
            // non-null. The unique index on (UserId, StartOfUnit) allows at most one row per user
            // per start, so a second row for the same pair is rejected. The single-column indexes
            // on UserId and StartOfUnit match the filters of the by-user, by-date and retention
            // cleanup functions.
            CreateTable(
                "businessview.PrivateActivityUnits",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UserId = c.Int(nullable: false),
                        StartOfUnit = c.DateTime(nullable: false),
                        Duration = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.UserId)
                .Index(t => new { t.UserId, t.StartOfUnit }, unique: true)
                .Index(t => t.StartOfUnit);
            
            // The default of false fills the column for rows already in the table, which allows
            // the column to be non-null. From then on, the application trigger sets it from the
            // timeline row's private value or from the fixed flags of its copies.
            AddColumn("businessview.RawApplicationActivities", "Private", c => c.Boolean(nullable: false, defaultValue: false));
            // Same column for website rows; the page trigger fills it in the same way.
            AddColumn("businessview.RawWebsiteActivities", "Private", c => c.Boolean(nullable: false, defaultValue: false));            

            // An insert writes one row whose start is date plus time, read in the session time
            // zone and shifted to UTC, and whose length is that many seconds. An update that
            // changes length or private writes deltas. When private goes from false to true, the
            // old span is cancelled by a negated copy marked not private and re-added as private.
            // The length change follows, starting at the shorter of the two lengths. OLD 60 public
            // to NEW 90 private gives -60 false, +60 true, then +30 true starting 60 seconds in.
            // Equal lengths add a zero-length row.
            Sql(ApplicationsTimelineFunction);
            // Only the insert path trims and lower-cases Host; the update paths store the address
            // as read. Update handling follows the application trigger, with one difference: the
            // length delta is written only when length really changed, so a change of the private
            // flag alone writes just the negated and private copies. A change from private back to
            // public writes no copies at all. Each row written carries the Suspended value and
            // application id computed in the same firing.
            Sql(PagesTimelineFunction);
            // Installs the date-range cleanup, which now also clears PrivateActivityUnits. CREATE
            // OR REPLACE replaces a function with the same (timestamp, integer) signature, or
            // otherwise adds one beside any overload with other parameter types.
            Sql(CleanupActivityByDate);
            // Installs the by-user cleanup with PrivateActivityUnits added. The single integer
            // parameter keeps the signature that Down's version also uses, so the two bodies
            // replace each other.
            Sql(CleanupActivityByUser);
            // Installs the retention cleanup for a timestamp parameter, now also clearing
            // PrivateActivityUnits.
            Sql(CleanupActivityByRetention);
        }
        
        /// <summary>
        /// Reverses Up. It drops the three indexes, then both Private columns, then the table. It
        /// then re-creates all five functions with bodies that write no Private value and delete
        /// nothing from PrivateActivityUnits. The date-range and retention functions are first
        /// dropped by a date-typed signature before their timestamp-typed bodies are re-created.
        /// </summary>
        public override void Down()
        {
            // Indexes go before DropTable, and each column array must match the columns of one
            // index that Up created.
            DropIndex("businessview.PrivateActivityUnits", new[] { "StartOfUnit" });
            // The unique index on the (UserId, StartOfUnit) pair.
            DropIndex("businessview.PrivateActivityUnits", new[] { "UserId", "StartOfUnit" });
            // The plain UserId index, the last of the three created in Up.
            DropIndex("businessview.PrivateActivityUnits", new[] { "UserId" });
            // Dropping the column discards every private flag already stored for website rows;
            // rolling forward again refills it only with false.
            DropColumn("businessview.RawWebsiteActivities", "Private");
            // Same loss for application rows.
            DropColumn("businessview.RawApplicationActivities", "Private");
            // Removes the private time table together with all its rows.
            DropTable("businessview.PrivateActivityUnits");


            // Restores the application trigger without Private. An insert writes the same row as
            // before, minus that column. An update reacts only to a length change and ignores the
            // private flag, so a shrink from 90 to 60 writes -30 seconds starting 60 seconds in.
            // Suspended website rows are still completed with the application names as before.
            Sql(
            @"CREATE OR REPLACE FUNCTION public.func_trig_applicationstimeline_synchronize_to_bv()
  RETURNS trigger AS
$BODY$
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
				""IconHash""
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
				_iconhash
			);
		END IF;
		IF (TG_OP='UPDATE')AND(NEW.length <> OLD.length) THEN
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
				""IconHash""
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
				_iconhash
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
				""IconHash""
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
				_iconhash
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
				""ApplicationActivityId""	 = NEW.uniqueid				;
				
		END IF;
	END IF;

	RETURN NEW;
END;
$BODY$
  LANGUAGE plpgsql VOLATILE
  COST 100;
");
            // Restores the page trigger without Private. Its update path has no inner length
            // check, because the outer condition already requires the length to differ, so no
            // zero-length row can be written here. Host is still trimmed and lower-cased only on
            // insert.
            Sql(
                @"
CREATE OR REPLACE FUNCTION public.func_trig_pagestimeline_synchronize_to_bv()
  RETURNS trigger AS
$BODY$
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
				""ApplicationActivityId""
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
				NEW.applicationstimelineuniqueid				
			    );
		END IF;
		IF (TG_OP='UPDATE')AND(NEW.length <> OLD.length) THEN 	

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
				""ApplicationActivityId""			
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
				NEW.applicationstimelineuniqueid				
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
						""ApplicationActivityId""				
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
						NEW.applicationstimelineuniqueid
					);						

			END IF;
		END IF;
	END IF;            
	
	RETURN NEW;
END;
$BODY$
  LANGUAGE plpgsql VOLATILE
  COST 100;");

            // DROP FUNCTION without IF EXISTS raises an error when no cleanupactivitybydate(date,
            // integer) exists, and that error stops Down. After the drop, CREATE OR REPLACE
            // matches the (timestamp, integer) function that Up installed and swaps in a body that
            // deletes from seven tables, leaving out PrivateActivityUnits.
            Sql(@"DROP FUNCTION businessview.cleanupactivitybydate(date, integer);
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
");
            // PostgreSQL folds the unquoted name to lower case, so this replaces
            // businessview.cleanupactivitybyuser(integer) from Up. The body skips
            // PrivateActivityUnits, which DropTable has already removed by the time this runs.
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


           // Same pattern as the date-range function: the date-typed overload must exist for the
           // DROP to succeed. The timestamp version from Up is then replaced by a body that no
           // longer deletes from PrivateActivityUnits.
           Sql(@"DROP FUNCTION businessview.cleanupactivityretention(date);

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
  COST 100;");
        }
    }
}
