namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class UpdateActionRunForeignKeys : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateActionRunForeignKeys));
        
        public override void Up()
        {
            Sql( "ALTER TABLE helpdesk.\"ActionRuns\" DROP CONSTRAINT \"FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id\"");
            Sql(
                "ALTER TABLE helpdesk.\"ActionRuns\" ADD CONSTRAINT \"FK_helpdesk.ActionRuns_helpdesk.TicketEvents_TicketEvent_Id\" FOREIGN KEY (\"TicketEvent_Id\") REFERENCES helpdesk.\"TicketEvents\" (\"Id\") MATCH SIMPLE ON UPDATE NO ACTION ON DELETE SET NULL");
            Sql( "ALTER TABLE helpdesk.\"ActionRuns\" DROP CONSTRAINT \"FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id\"" );
            Sql(
                "ALTER TABLE helpdesk.\"ActionRuns\" ADD CONSTRAINT \"FK_helpdesk.ActionRuns_helpdesk.Actions_Action_Id\" FOREIGN KEY (\"Action_Id\") REFERENCES helpdesk.\"Actions\" (\"Id\") MATCH SIMPLE ON UPDATE NO ACTION ON DELETE SET NULL");
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201602031449469_UpdateActionRunForeignKeys"; }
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
