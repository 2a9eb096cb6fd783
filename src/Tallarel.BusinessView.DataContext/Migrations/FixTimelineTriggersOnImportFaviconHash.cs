using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
     
namespace Tallarel.BusinessView.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class FixTimelineTriggersOnImportFaviconHash : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixTimelineTriggersOnImportFaviconHash));
        
        string IMigrationMetadata.Id
        {
            get { return "201907050926439_FixTimelineTriggersOnImportFaviconHash"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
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
                                    fd.iconhash as iconhash
				                FROM applicationstimeline a 
				                LEFT JOIN public.file f ON f.fileid = a.exeid 
				                LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				                LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				                WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;	
						
						_originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
						_productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
				        _companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));
                        _iconhash = _webaddresses_record.faviconhash;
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
                            fd.iconhash as iconhash
				        FROM applicationstimeline a 
				        LEFT JOIN public.file f ON f.fileid = a.exeid 
				        LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				        LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				        WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;

                        _iconhash = _webaddresses_record.faviconhash;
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
          COST 100;";
        
        public override void Up()
        {
            Sql(ApplicationsTimelineFunction);
            Sql(PagesTimelineFunction);
        }
        
        public override void Down()
        {
            Sql(ApplicationsTimelineFunction);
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
                                    fd.iconhash as iconhash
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
                            fd.iconhash as iconhash
				        FROM applicationstimeline a 
				        LEFT JOIN public.file f ON f.fileid = a.exeid 
				        LEFT JOIN public.filedictionary fd ON fd.filedictionaryid  = f.filedictionaryid 
				        LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
				        WHERE a.uniqueid=NEW.applicationstimelineuniqueid INTO _application_record;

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
          COST 100;");
        }
    }
}
