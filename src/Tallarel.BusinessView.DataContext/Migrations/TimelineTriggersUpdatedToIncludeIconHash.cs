/*
 * Replaces two PostgreSQL trigger functions so that activity rows copied from the applications and
 * pages timelines into the businessview raw activity tables also carry an icon hash taken from the
 * file dictionary. Up runs the two SQL constants in turn through Sql, and Down runs inline bodies
 * that match them except that no icon hash is read or written. Both functions are recreated with
 * CREATE OR REPLACE under their existing names, so triggers already bound to them switch to the
 * new bodies without being recreated. The other half of this partial class supplies the migration
 * Id and the resource-stored Target model that Entity Framework records with the migration.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimelineTriggersUpdatedToIncludeIconHash : DbMigration
    {
        /// <summary>
        /// Entity Framework runs these statements in the order given when the migration is applied:
        /// the applications function first, then the pages function. Neither statement adds a
        /// column, so RawApplicationActivities and RawWebsiteActivities must already have an
        /// IconHash column. PL/pgSQL checks the INSERT column lists only when the trigger fires, so
        /// a missing column would not fail this migration; it would fail the later timeline write
        /// that fires the trigger.
        /// </summary>
        public override void Up()
        {
            //because the iconhash and filedictionary synchronization to BusinessView can fail in triggerlog we need to ensure the iconhash gets filled after everything is in roder
            Sql(ApplicationsTimelineFunction);
            // Both functions build StartOf the same way. NEW.date plus NEW.time is cast to
            // timestamp with time zone using the session time zone, then converted to a UTC
            // timestamp, so the server's time zone setting changes the stored value. Length is the
            // whole number of seconds multiplied by a one-second interval. Each function ends with
            // RETURN NEW, which leaves the timeline row itself unchanged.
            Sql(PagesTimelineFunction);
        }

        /// <summary>
        /// Restores both trigger functions to bodies that neither select an icon hash nor list
        /// IconHash in their inserts, so rows synchronized after the rollback leave that column
        /// unset. Down leaves the raw activity tables and their IconHash columns in place. It does
        /// not reuse the constants below, so any change to the shared logic there must be repeated
        /// in these inline bodies to keep the rollback identical apart from the icon hash.
        /// </summary>
        public override void Down()
        {            
            //remove iconhash for app usage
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
        ");
        
            //remove iconhash for page usage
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
		            IF (TG_OP='UPDATE')AND(NEW.length <> OLD.length) THEN 	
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

        /// <summary>
        /// Trigger body for the applications timeline. It acts only when NEW.count is 1 and the
        /// user has accounttype 1 and a non-null fitemid, which becomes UserId. Names are trimmed,
        /// lowercased and null-coalesced to ''. The description is only trimmed, and the icon hash
        /// is copied as is, so it stays NULL when the file has no dictionary entry. An insert
        /// writes the whole span. An update that changes length writes only the difference: OLD 30
        /// and NEW 45 give a row at start+30s lasting 15s, while OLD 45 and NEW 30 give one at
        /// start+30s lasting -15s.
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
                    _iconhash TEXT;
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
	                END IF;
	                
	                RETURN NEW;
                END;
            $BODY$
            LANGUAGE plpgsql VOLATILE
            COST 100;
        ";

        /// <summary>
        /// Trigger body for the pages timeline, gated by the same count, account type and fitemid
        /// checks. The address comes from webaddresses. The names and icon hash come from the
        /// applicationstimeline row matching NEW.applicationstimelineuniqueid, with the hash read
        /// from faviconhash. If that row is missing, SELECT INTO leaves every field NULL, so the
        /// names become '' and the hash stays NULL. Title is NEW.title, else the address, else ''.
        /// Inserts store Host lowercased and trimmed, while update rows store the address as held.
        /// Only inserts fall back to exename, and length deltas match the applications function.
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
                        _iconhash TEXT;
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
					                fd.name as exename,
                                    fd.faviconhash as iconhash
				                FROM applicationstimeline a 
				                LEFT JOIN public.file f ON f.fileid = a.exeid 
				                LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				                LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				                WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;	
						
						_originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
						_productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
				        _companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));
                        _iconhash = _application_record.iconhash;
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
				            ""Company"",
                            ""IconHash""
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
                            _iconhash				
			            );
		            END IF;
		            IF (TG_OP='UPDATE')AND(NEW.length <> OLD.length) THEN 	
				        SELECT 	fd.originalfilename as originalfilename,
					        fd.productname as productname, 
					        cd.name as companyname,
                            fd.faviconhash as iconhash
				        FROM applicationstimeline a 
				        LEFT JOIN public.file f ON f.fileid = a.exeid 
				        LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				        LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				        WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;

                        _originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
                        _productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
                        _companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));
                        _iconhash = _application_record.iconhash;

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
                                ""IconHash""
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
                                _iconhash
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
                                ""IconHash""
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
                                _iconhash					                    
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
    }
}
