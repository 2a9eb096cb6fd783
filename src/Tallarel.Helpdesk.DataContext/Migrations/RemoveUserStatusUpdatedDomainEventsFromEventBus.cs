namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class RemoveUserStatusUpdatedDomainEventsFromEventBus : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RemoveUserStatusUpdatedDomainEventsFromEventBus));
        
        string IMigrationMetadata.Id
        {
            get { return "202102050607041_RemoveUserStatusUpdatedDomainEventsFromEventBus"; }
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
            Sql(@"
                DELETE FROM helpdesk.""HandlerEvents"" 
                WHERE ""EventId"" 
                IN 
                (
	                SELECT ""Id""  FROM helpdesk.""BusEvents"" WHERE ""DomainEventType"" ILIKE 'Tallarel.Helpdesk.Chat.DomainEvents.UserStatusUpdated, Tallarel.Helpdesk.Chat%'
                )", false);
            Sql("DELETE FROM helpdesk.\"BusEvents\" WHERE \"DomainEventType\" ILIKE 'Tallarel.Helpdesk.Chat.DomainEvents.UserStatusUpdated, Tallarel.Helpdesk.Chat%'");
        }
        
        public override void Down()
        {
        }
    }
}
