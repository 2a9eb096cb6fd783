/*
 * Redefines helpdesk."NormalizeText" and rebuilds the normalized and trigram indexes on tickets,
 * articles, private messages, room events, files and ticket events. Replacing a function does not
 * update index entries already computed from it, so the REINDEX calls follow the redefinition to
 * recompute them. Down leaves the new function and rebuilt indexes in place.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FullTextSearchFix : DbMigration
    {
        public override void Up()
        {
            // translate swaps each listed accented letter for the plain letter at the same
            // position. regexp_replace with the 'g' flag turns every non-greedy '<...>' tag into a
            // space, and lower finishes. For example, '<p>Żółw</p>' becomes '<p>Zolw</p>', then '
            // Zolw ', then ' zolw '. IMMUTABLE is required for PostgreSQL to accept the function
            // in index expressions.
            Sql(@"CREATE OR REPLACE FUNCTION helpdesk.""NormalizeText""(input text)
                    RETURNS text AS
                $BODY$
                BEGIN
                    RETURN  lower(regexp_replace(translate(input, 'ąćęłńóśżźĄĆĘŁŃÓŚŻŹ'::text, 'acelnoszzACELNOSZZ'::text), '<.*?>'::text, ' '::text, 'g'::text));
                END;
                $BODY$
                    LANGUAGE plpgsql IMMUTABLE
                    COST 100; ");

            // One REINDEX statement per index; if any named index does not exist, PostgreSQL
            // raises an error and the migration fails.
            Sql("REINDEX INDEX helpdesk.\"Tickets_IX_Subject_Normalized\"");
            Sql("REINDEX INDEX helpdesk.\"Tickets_IX_Subject_Normalized_Trgm\"");
            Sql("REINDEX INDEX helpdesk.\"Tickets_IX_Description_Normalized\"");
            Sql("REINDEX INDEX helpdesk.\"Tickets_IX_Description_Normalized_Trgm\"");

            Sql("REINDEX INDEX helpdesk.\"Articles_IX_Content_Normalized\"");
            Sql("REINDEX INDEX helpdesk.\"Articles_IX_Content_Normalized_Trgm\"");
            Sql("REINDEX INDEX helpdesk.\"Articles_IX_Title_Normalized\"");
            Sql("REINDEX INDEX helpdesk.\"Articles_IX_Title_Normalized_Trgm\"");

            Sql("REINDEX INDEX helpdesk.\"PrivateMessages_IX_Content_Normalized\"");
            Sql("REINDEX INDEX helpdesk.\"PrivateMessages_IX_Content_Normalized_Trgm\"");

            Sql("REINDEX INDEX helpdesk.\"RoomEvents_IX_Content_Normalized\"");
            Sql("REINDEX INDEX helpdesk.\"RoomEvents_IX_Content_Normalized_Trgm\"");

            Sql("REINDEX INDEX helpdesk.\"Files_IX_Name_Normalized\"");
            Sql("REINDEX INDEX helpdesk.\"Files_IX_Name_Normalized_Trgm\"");

            Sql("REINDEX INDEX helpdesk.\"TicketEvents_IX_Content_Normalized\"");
            Sql("REINDEX INDEX helpdesk.\"TicketEvents_IX_Content_Normalized_Trgm\"");
        }
        
        public override void Down()
        {
        }
    }
}
