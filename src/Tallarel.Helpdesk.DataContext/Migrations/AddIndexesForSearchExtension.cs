namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class AddIndexesForSearchExtension : DbMigration
    {
        public override void Up()
        {
            Sql(@"
                CREATE INDEX ""Files_IX_Name_Normalized""
                    ON helpdesk.""Files""
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk.""NormalizeText""(""Name"")));
            ");
            Sql(@"
                CREATE INDEX ""Files_IX_Name_Normalized_Trgm""
                    ON helpdesk.""Files""
                USING gin
                    (helpdesk.""NormalizeText""(""Name"") gin_trgm_ops);
            ");
            Sql(@"
                CREATE INDEX ""TicketEvents_IX_Content_Normalized""
                    ON helpdesk.""TicketEvents""
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk.""NormalizeText""(""TicketCommentAddedEvent_Content"")));
            ");
            Sql(@"
                CREATE INDEX ""TicketEvents_IX_Content_Normalized_Trgm""
                    ON helpdesk.""TicketEvents""
                USING gin
                    (helpdesk.""NormalizeText""(""TicketCommentAddedEvent_Content"") gin_trgm_ops);
            ");
        }
        
        public override void Down()
        {
            Sql("DROP INDEX helpdesk.\"Files_IX_Name_Normalized_Trgm\"");
            Sql("DROP INDEX helpdesk.\"TicketEvents_IX_Content_Normalized_Trgm\"");
            Sql("DROP INDEX helpdesk.\"Files_IX_Name_Normalized\"");
            Sql("DROP INDEX helpdesk.\"TicketEvents_IX_Content_Normalized\"");
        }
    }
}
