namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class FixTicketFollowUp : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixTicketFollowUp));
        
        string IMigrationMetadata.Id
        {
            get { return "201703061342303_FixTicketFollowUp"; }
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
            Sql( "UPDATE helpdesk.\"TicketEvents\" SET \"Discriminator\" = 'TicketCreatedEvent' WHERE \"Discriminator\" = 'TicketCreatedAsFollowupEvent'" );
            Sql( "UPDATE helpdesk.\"TicketEvents\" SET \"Discriminator\" = 'TicketLinkChangedEvent' WHERE \"Discriminator\" = 'TicketLinkChanged'" );
        }
        
        public override void Down()
        {
        }
    }
}
