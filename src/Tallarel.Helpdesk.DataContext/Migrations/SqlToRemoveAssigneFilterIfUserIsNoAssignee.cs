namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class SqlToRemoveAssigneFilterIfUserIsNoAssignee : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            Sql($@"
            DELETE FROM helpdesk.""Filters"" 
            WHERE ""Id"" IN
            (
                SELECT DISTINCT filters.""Id""
                FROM  helpdesk.""Filters"" as filters
                LEFT JOIN helpdesk.""Tickets"" as tickets ON filters.""Assignee_Id"" = tickets.""Assignee_Id""
                WHERE filters.""Discriminator"" = 'TicketAssigneeFilter' and tickets.""Assignee_Id"" is null
            )
            ");
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201904230851098_SqlToRemoveAssigneFilterIfUserIsNoAssignee"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(SqlToRemoveAssigneFilterIfUserIsNoAssignee));
    }
}
