/*
 * Keeps two PostgreSQL trigger functions that copy timeline rows from the public schema into the
 * businessview raw activity tables, keyed by the user's fitemid. Both functions follow one path.
 * They load the user, go on only when count is 1, accounttype is 1 and fitemid is set, and resolve
 * the executable and company names. They then write a full-length row on INSERT and a signed delta
 * row on an UPDATE that changes length. Up installs these bodies from the two constants, and Down
 * installs inline bodies whose UPDATE branch runs on every update. The other half of the partial
 * class supplies the migration Id and a resource-stored Target, with a null Source.
 */
namespace Tallarel.BusinessView.DataContext.Migrations {
    using System.Data.Entity.Migrations;
    
    public sealed partial class DataTransferTriggerFixForUpdates : DbMigration
    {
        /// <summary>
        /// Trigger body for the applications timeline. The user is read by NEW.userid. If no user
        /// matches, the record fields are null, the guard's comparisons yield null, and nothing is
        /// written. The file lookup starts from public.file with LEFT JOINs, so a missing file or
        /// dictionary row leaves the names null, and COALESCE turns them into ''. Names are trimmed
        /// and lowercased, but the description is only trimmed. When both original file name and
        /// product name are empty, fd.name is used instead. Without NEW.titles, the title joins the
        /// three names with spaces: 'tool.exe', 'editor' and 'vendor' give 'tool.exe editor
        /// vendor', and three empty names give two spaces.
        /// </summary>
        internal const string ApplicationsTimelineFunction = @"
            CREATE OR REPLACE FUNCTION public.func_trig_applicationstimeline_synchronize_to_bv()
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
                BEGIN
			        SELECT * FROM PUBLIC.users WHERE id=NEW.userid INTO _user_record;
	                IF ( NEW.count=1 ) AND
				        (_user_record.accounttype =1 ) AND 
				        ( _user_record.fitemid IS NOT NULL )   THEN 
		                SELECT 
			                fd.originalfilename as originalfilename,
			                fd.productname as productname, 
                            fd.description as description,
			                cd.name as companyname,
			                fd.name as exename
			                FROM public.file f 
			                LEFT JOIN public.filedictionary fd ON  f.filedictionaryid = fd.filedictionaryid 
			                LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
			                WHERE f.fileid= NEW.exeid INTO _application_record; 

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
				                ""Title""				
			                    )
			                VALUES (
				                _user_record.fitemid, 
				                ((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',
				                NEW.length* (INTERVAL '1 second' ), 
				                _originalfilename,
				                _productname,
				                _companyname,
                                _description,
				                _titles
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
					                ""Title""
				                    )
				                VALUES (
					                _user_record.fitemid, 
					                ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * OLD.length)::timestamp with time zone) at time zone 'utc',
					                (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					                _originalfilename,
					                _productname,
					                _companyname,
                                    _description,
					                _titles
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
					                ""Title""
				                    )
				                VALUES (
					               _user_record.fitemid, 
					                ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * NEW.length)::timestamp with time zone) at time zone 'utc',
					                (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					                _originalfilename,
					                _productname,
					                _companyname,
                                    _description,
					                _titles
				                );				
			                END IF;
		                END IF;
	                END IF;
	                
	                RETURN NEW;
                END;
            $BODY$
            LANGUAGE plpgsql VOLATILE
            COST 100;
        ";

        /// <summary>
        /// Trigger body for the pages timeline, writing to RawWebsiteActivities under the same user
        /// guard as the applications function. The address comes from public.webaddresses by
        /// NEW.addressid. The owning application comes from applicationstimeline by
        /// NEW.applicationstimelineuniqueid, then through file, filedictionary and
        /// companydictionary. On INSERT, Host is the trimmed, lowercased address, or '' when there
        /// is none. On an UPDATE that changes length, Host is the address as stored, and the names
        /// are selected without fd.name, so there is no fallback to it. Title is NEW.title, else
        /// the raw address, else ''.
        /// </summary>
        internal const string PagesTimelineFunction = @" 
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
                    BEGIN
                        SELECT * FROM PUBLIC.users WHERE id=NEW.userid INTO _user_record;
			            IF ( NEW.count=1 ) AND
				        (_user_record.accounttype =1 ) AND 
				        ( _user_record.fitemid IS NOT NULL )   THEN 
		                        SELECT * FROM public.webaddresses WHERE id = NEW.addressid INTO _webaddresses_record; 			
		                        IF TG_OP='INSERT' THEN 

				                SELECT 	fd.originalfilename as originalfilename,
					                fd.productname as productname, 
					                cd.name as companyname,
					                fd.name as exename
				                FROM applicationstimeline a 
				                LEFT JOIN public.file f ON f.fileid = a.exeid 
				                LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				                LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				                WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;	
						
						_originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
						_productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
				                _companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));

						IF (_originalfilename='') AND (_productname='') THEN 
							_originalfilename =  LOWER(TRIM(COALESCE(_application_record.exename,'')));						
						END IF;
				     
			            INSERT INTO businessview.""RawWebsiteActivities""(
				            ""UserId"", 
				            ""StartOf"", 
				            ""Length"", 
				            ""Host"",
				            ""Title"",
				            ""OriginalFileName"",
				            ""ProductName"",
				            ""Company""
			                )
			            VALUES (
				            _user_record.fitemid, 
				            ((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',
				            NEW.length* (INTERVAL '1 second' ), 
				            LOWER(TRIM(COALESCE(_webaddresses_record.address,''))),
				            COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
				            _originalfilename,
				            _productname,
				            _companyname			
			            );
		            END IF;
		            IF (TG_OP='UPDATE')AND(NEW.length <> OLD.length) THEN 	
				        SELECT 	fd.originalfilename as originalfilename,
					        fd.productname as productname, 
					        cd.name as companyname
				        FROM applicationstimeline a 
				        LEFT JOIN public.file f ON f.fileid = a.exeid 
				        LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				        LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				        WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;		        
				        _originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
				        _productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
				        _companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));

			            IF NEW.length > OLD.length THEN 									
				            INSERT INTO businessview.""RawWebsiteActivities""(
					            ""UserId"", 
					            ""StartOf"", 
					            ""Length"", 
					            ""Host"",
					            ""Title"",
					            ""OriginalFileName"",
					            ""ProductName"",
					            ""Company""
				                )
				            VALUES (
					            _user_record.fitemid, 
					            ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * OLD.length)::timestamp with time zone) at time zone 'utc',
					            (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					            _webaddresses_record.address,
					            COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
					            _originalfilename,
					            _productname,
					            _companyname
					            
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
					            ""Company""
				                )
				            VALUES (
					            _user_record.fitemid, 
					            ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * NEW.length)::timestamp with time zone) at time zone 'utc',
					            (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					            _webaddresses_record.address,
					            COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
					            _originalfilename,
					            _productname,
					            _companyname					                    
				                );				
				                
			            END IF;
		            END IF;
	            END IF;
	            
	            RETURN NEW;
            END;
            $BODY$
          LANGUAGE plpgsql VOLATILE
          COST 100;
";

        /// <summary>
        /// Both statements use CREATE OR REPLACE FUNCTION, which swaps a function's body while
        /// keeping its identity. Triggers already bound to these function names therefore run the
        /// new bodies without being dropped or recreated. Nothing here creates a trigger, so the
        /// functions only take effect where a trigger already calls them. Running Up again just
        /// reinstalls the same bodies. Each Sql call adds an operation that Entity Framework runs
        /// in the order added when the migration is applied.
        /// </summary>
        public override void Up()
        {
            // The applications function records growth and shrinkage as extra rows rather than
            // editing the row already copied. Trace it with date plus time at 10:00:00, before the
            // UTC conversion. An INSERT with length 60 writes StartOf 10:00:00 and Length 60 s. An
            // update to 90 writes StartOf 10:01:00 (start plus OLD.length) and Length 30 s. An
            // update back to 60 writes StartOf 10:01:00 (start plus NEW.length) and Length -30 s.
            // The lengths sum to 60, the current value. An update that leaves length at 60 matches
            // no branch and writes nothing.
            Sql(ApplicationsTimelineFunction);
            // The two functions do not depend on each other, so the order of these calls is free.
            // In both, StartOf is date plus time cast to timestamp with time zone, which reads the
            // value in the session's TimeZone setting. AT TIME ZONE 'utc' then turns it back into
            // a timestamp without zone, expressed in UTC. With the session at UTC+2, a stored
            // 12:00:00 becomes 10:00:00. Length is the second count times a one-second interval,
            // so 0 gives a zero interval. Both functions return NEW, so a row trigger leaves the
            // timeline row as written.
            Sql(PagesTimelineFunction);
        }
        
        /// <summary>
        /// Down reinstalls both functions with UPDATE branches gated only on TG_OP='UPDATE', not on
        /// a change in length. Their SQL is written inline rather than taken from the constants, so
        /// editing ApplicationsTimelineFunction or PagesTimelineFunction does not change what Down
        /// installs. As in Up, CREATE OR REPLACE keeps existing triggers bound to the same function
        /// names.
        /// </summary>
        public override void Down()
        {
            // In this applications body, an update that leaves length unchanged still enters the
            // UPDATE branch and falls to ELSE. NEW.length - OLD.length is 0 there, so it inserts a
            // row with a zero-second Length and StartOf at date plus time plus NEW.length. For
            // length 60 starting at 10:00:00, each such update adds a row at 10:01:00 with Length
            // 0. The lengths still sum to the current length, but the number of rows grows with
            // every update that passes the user guard.
            Sql(@"
            CREATE OR REPLACE FUNCTION public.func_trig_applicationstimeline_synchronize_to_bv()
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
                BEGIN
			        SELECT * FROM PUBLIC.users WHERE id=NEW.userid INTO _user_record;
	                IF ( NEW.count=1 ) AND
				        (_user_record.accounttype =1 ) AND 
				        ( _user_record.fitemid IS NOT NULL )   THEN 
		                SELECT 
			                fd.originalfilename as originalfilename,
			                fd.productname as productname, 
                            fd.description as description,
			                cd.name as companyname,
			                fd.name as exename
			                FROM public.file f 
			                LEFT JOIN public.filedictionary fd ON  f.filedictionaryid = fd.filedictionaryid 
			                LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
			                WHERE f.fileid= NEW.exeid INTO _application_record; 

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
				                ""Title""				
			                    )
			                VALUES (
				                _user_record.fitemid, 
				                ((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',
				                NEW.length* (INTERVAL '1 second' ), 
				                _originalfilename,
				                _productname,
				                _companyname,
                                _description,
				                _titles
			                );
		                END IF;
		                IF TG_OP='UPDATE' THEN 	
			                IF NEW.length > OLD.length THEN 
				                INSERT INTO businessview.""RawApplicationActivities""(
					                ""UserId"", 
					                ""StartOf"", 
					                ""Length"", 
					                ""OriginalFileName"",
					                ""ProductName"",
					                ""Company"",
                                    ""Description"", 
					                ""Title""
				                    )
				                VALUES (
					                _user_record.fitemid, 
					                ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * OLD.length)::timestamp with time zone) at time zone 'utc',
					                (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					                _originalfilename,
					                _productname,
					                _companyname,
                                    _description,
					                _titles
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
					                ""Title""
				                    )
				                VALUES (
					               _user_record.fitemid, 
					                ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * NEW.length)::timestamp with time zone) at time zone 'utc',
					                (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					                _originalfilename,
					                _productname,
					                _companyname,
                                    _description,
					                _titles
				                );				
			                END IF;
		                END IF;
	                END IF;
	                
	                RETURN NEW;
                END;
            $BODY$
            LANGUAGE plpgsql VOLATILE
            COST 100;
        ");

            // Down puts back the earlier website function. It also copies on every UPDATE
            // regardless of whether length changed.
            Sql(@" 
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
                    BEGIN
                        SELECT * FROM PUBLIC.users WHERE id=NEW.userid INTO _user_record;
			            IF ( NEW.count=1 ) AND
				        (_user_record.accounttype =1 ) AND 
				        ( _user_record.fitemid IS NOT NULL )   THEN 
		                        SELECT * FROM public.webaddresses WHERE id = NEW.addressid INTO _webaddresses_record; 			
		                        IF TG_OP='INSERT' THEN 

				                SELECT 	fd.originalfilename as originalfilename,
					                fd.productname as productname, 
					                cd.name as companyname,
					                fd.name as exename
				                FROM applicationstimeline a 
				                LEFT JOIN public.file f ON f.fileid = a.exeid 
				                LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				                LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				                WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;	
						
						_originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
						_productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
				                _companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));

						IF (_originalfilename='') AND (_productname='') THEN 
							_originalfilename =  LOWER(TRIM(COALESCE(_application_record.exename,'')));						
						END IF;
				     
			            INSERT INTO businessview.""RawWebsiteActivities""(
				            ""UserId"", 
				            ""StartOf"", 
				            ""Length"", 
				            ""Host"",
				            ""Title"",
				            ""OriginalFileName"",
				            ""ProductName"",
				            ""Company""
			                )
			            VALUES (
				            _user_record.fitemid, 
				            ((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',
				            NEW.length* (INTERVAL '1 second' ), 
				            LOWER(TRIM(COALESCE(_webaddresses_record.address,''))),
				            COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
				            _originalfilename,
				            _productname,
				            _companyname			
			            );
		            END IF;
		            IF TG_OP='UPDATE' THEN 	
				        SELECT 	fd.originalfilename as originalfilename,
					        fd.productname as productname, 
					        cd.name as companyname
				        FROM applicationstimeline a 
				        LEFT JOIN public.file f ON f.fileid = a.exeid 
				        LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				        LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				        WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;		        

			            IF NEW.length > OLD.length THEN 									
				            INSERT INTO businessview.""RawWebsiteActivities""(
					            ""UserId"", 
					            ""StartOf"", 
					            ""Length"", 
					            ""Host"",
					            ""Title"",
					            ""OriginalFileName"",
					            ""ProductName"",
					            ""Company""
				                )
				            VALUES (
					            _user_record.fitemid, 
					            ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * OLD.length)::timestamp with time zone) at time zone 'utc',
					            (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					            _webaddresses_record.address,
					            COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
					            _originalfilename,
					            _productname,
					            _companyname
					            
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
					            ""Company""
				                )
				            VALUES (
					            _user_record.fitemid, 
					            ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * NEW.length)::timestamp with time zone) at time zone 'utc',
					            (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					            _webaddresses_record.address,
					            COALESCE(NEW.title::TEXT,_webaddresses_record.address::TEXT,''),
					            _originalfilename,
					            _productname,
					            _companyname					                    
				                );				
				                
			            END IF;
		            END IF;
	            END IF;
	            
	            RETURN NEW;
            END;
            $BODY$
          LANGUAGE plpgsql VOLATILE
          COST 100;
");
        }
    }
}
