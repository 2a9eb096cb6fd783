/*
 * Installs a PL/pgSQL function that takes suspended raw website activity rows linked to an
 * application timeline entry. It fills in their file, product and company names from the file
 * dictionaries and clears their Suspended flag. Down removes the function.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class FunctionToRestoreSuspendedRawWebsiteActivitiesAdded : DbMigration
    {
        /// <summary>
        /// The inner join skips rows without a matching applicationstimeline entry, while missing
        /// file or company data becomes empty text. Names are trimmed and lower-cased. When the
        /// original file name and product name both end up empty, the executable name is used, so '
        /// App.EXE ' becomes 'app.exe'. The function returns the number of rows it looped over.
        /// </summary>
        internal const string RawWebsiteActivityRefreshFunction =
            @"CREATE OR REPLACE FUNCTION businessview.refreshsuspendedrawwebsiteactivities()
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
  COST 100;";
        public override void Up()
        {
            Sql(RawWebsiteActivityRefreshFunction);
        }
        
        /// <summary>
        /// Rows already reactivated keep their values; only the function is removed.
        /// </summary>
        public override void Down()
        {
            Sql("DROP FUNCTION businessview.refreshsuspendedrawwebsiteactivities()");
        }
    }
}
