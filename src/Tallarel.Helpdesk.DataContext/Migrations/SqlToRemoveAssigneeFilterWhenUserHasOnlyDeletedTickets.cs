namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class SqlToRemoveAssigneeFilterWhenUserHasOnlyDeletedTickets : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            Sql(@"
                WITH groupedTickets AS (SELECT count(*), tickets.""Deleted"", tickets.""Assignee_Id""
                FROM helpdesk.""Tickets"" AS tickets
                GROUP BY  tickets.""Assignee_Id"", tickets.""Deleted"")

                DELETE FROM helpdesk.""Filters"" WHERE ""Id"" IN (
                    SELECT filters.""Id"" FROM(
                        SELECT ""Assignee_Id"",
                            COALESCE((SELECT ""count"" 
                                        FROM groupedTickets AS cs 
                                        WHERE cs.""Deleted"" = true AND cs.""Assignee_Id"" = groupedTicketsQuery.""Assignee_Id""), 0) 
                                            AS deleted,
                            COALESCE((SELECT ""count"" 
                                        FROM groupedTickets as cs 
                                        WHERE cs.""Deleted"" = false AND cs.""Assignee_Id"" = groupedTicketsQuery.""Assignee_Id""), 0) 
                                            AS existing
                    FROM groupedTickets groupedTicketsQuery) AS filterIds
                    LEFT JOIN helpdesk.""Filters"" AS filters
                ON filters.""Assignee_Id"" = filterIds.""Assignee_Id""
                WHERE filterIds.""deleted"" > 0 AND filterIds.""existing"" = 0 AND filters.""Id"" IS NOT NULL)
            ");
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201905101229359_SqlToRemoveAssigneeFilterWhenUserHasOnlyDeletedTickets"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(SqlToRemoveAssigneeFilterWhenUserHasOnlyDeletedTickets));
    }
}
