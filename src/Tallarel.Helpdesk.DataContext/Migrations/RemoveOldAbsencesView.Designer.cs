using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RemoveOldAbsencesView : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RemoveOldAbsencesView));

        public override void Up()
        {
            Sql(@"UPDATE helpdesk.""CacheEntries""
                   set ""Value""= '{""LastCheck"":""' || 
		                cast((SELECT date(""AbsenceStartDate"" - interval '1 day')
			                FROM helpdesk.""OngoingAbsences""
			                ORDER BY  ""AbsenceStartDate"" limit 1) as text)
		                || 'T00:00:00.0000000Z""}'
                 WHERE ""Id"" = 'AbsenceWatcherCache'
                 and exists ( SELECT 1
                                FROM helpdesk.""OngoingAbsences""
                                ORDER BY  ""AbsenceStartDate"" limit 1
                );

            DELETE
                FROM helpdesk.""ViewConditions""
                WHERE ""Id"" IN 
                    (SELECT VC.""Id""
                    FROM helpdesk.""ViewConditions"" VC
                    JOIN helpdesk.""Views"" V
                        ON V.""Id"" = VC.""View_Conditions_Id""
                    WHERE V.""ViewType"" = 5);
    
                DELETE
                FROM helpdesk.""Views""
                WHERE ""Id"" IN 
                    (SELECT ""Id""
                    FROM helpdesk.""Views""
                    WHERE ""ViewType"" = 5 );");
        }
        
        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get { return "201708301251115_RemoveOldAbsencesView"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
