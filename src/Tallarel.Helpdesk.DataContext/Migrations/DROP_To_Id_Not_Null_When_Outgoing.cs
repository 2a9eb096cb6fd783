#pragma warning disable 1591

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class DROP_To_Id_Not_Null_When_Outgoing : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            Sql(@"
                DO $$ 
                BEGIN
                    IF EXISTS (SELECT 1 FROM pg_constraint WHERE conname = 'To_Id_Not_Null_When_Outgoing') THEN
                        ALTER TABLE helpdesk.""EmailStamps"" DROP CONSTRAINT ""To_Id_Not_Null_When_Outgoing"";
                    END IF;
                END $$;
            ");
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202412171701241_DROP_To_Id_Not_Null_When_Outgoing"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly System.Resources.ResourceManager Resources =
            new System.Resources.ResourceManager(typeof(
                DROP_To_Id_Not_Null_When_Outgoing));
    }
}
#pragma warning restore 1591
