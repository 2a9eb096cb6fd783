namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddedDescriptionFieldToApplicationsActivity : DbMigration, IMigrationMetadata
    {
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
        ";

        private readonly ResourceManager Resources = new ResourceManager(typeof(AddedDescriptionFieldToApplicationsActivity));

        string IMigrationMetadata.Id
        {
            get { return "201906171158277_AddedDescriptionFieldToApplicationsActivity"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            AddColumn("businessview.RawApplicationActivities", "Description", c => c.String(nullable: false));
            Sql(ApplicationsTimelineFunction);
        }
        
        public override void Down()
        {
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
		            _titles TEXT;           
                BEGIN
			        SELECT * FROM PUBLIC.users WHERE id=NEW.userid INTO _user_record;
	                IF ( NEW.count=1 ) AND
				        (_user_record.accounttype =1 ) AND 
				        ( _user_record.fitemid IS NOT NULL )   THEN 
		                SELECT 
			                fd.originalfilename as originalfilename,
			                fd.productname as productname, 
			                cd.name as companyname,
			                fd.name as exename
			                FROM public.file f 
			                LEFT JOIN public.filedictionary fd ON  f.filedictionaryid = fd.filedictionaryid 
			                LEFT JOIN public.companydictionary cd ON cd.companydictionaryid = fd.companydictionaryid  
			                WHERE f.fileid= NEW.exeid INTO _application_record; 

			         _originalfilename = LOWER(TRIM(COALESCE(_application_record.originalfilename,'')));
			         _productname = LOWER(TRIM(COALESCE(_application_record.productname,'')));
			         _companyname = LOWER(TRIM(COALESCE(_application_record.companyname,'')));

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
				                ""Title""		
			                    )
			                VALUES (
				                _user_record.fitemid, 
				                ((NEW.date + NEW.time)::timestamp with time zone) at time zone 'utc',
				                NEW.length* (INTERVAL '1 second' ), 
				                _originalfilename,
				                _productname,
				                _companyname,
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
					                ""Title""
				                    )
				                VALUES (
					                _user_record.fitemid, 
					                ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * OLD.length)::timestamp with time zone) at time zone 'utc',
					                (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					                _originalfilename,
					                _productname,
					                _companyname,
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
					                ""Title""
				                    )
				                VALUES (
					               _user_record.fitemid, 
					                ((NEW.date + NEW.time+ (INTERVAL '1 second' ) * NEW.length)::timestamp with time zone) at time zone 'utc',
					                (NEW.length - OLD.length)* (INTERVAL '1 second' ), 
					                _originalfilename,
					                _productname,
					                _companyname,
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

            DropColumn("businessview.RawApplicationActivities", "Description");
        }
    }
}
