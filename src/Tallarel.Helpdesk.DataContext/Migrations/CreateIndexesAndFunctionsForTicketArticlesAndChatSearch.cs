/*
 * Sets up accent- and tag-insensitive text search in PostgreSQL by enabling pg_trgm, defining
 * helpdesk.NormalizeText and building two GIN indexes per searched column over the normalized
 * text: a 'simple' tsvector one for word matching and a trigram one for substring matching. Up
 * must create the extension and function before the indexes that use them, and Down drops the
 * indexes before the function.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class CreateIndexesAndFunctionsForTicketArticlesAndChatSearch : DbMigration
    {
        public override void Up()
        {
            // The gin_trgm_ops operator class used by the *_Trgm indexes comes from this
            // extension; IF NOT EXISTS lets this step run on a database that already has it.
            Sql("CREATE EXTENSION IF NOT EXISTS pg_trgm; ");

            // Replaces the listed Polish accented letters with plain ones, removes every
            // non-greedy <...> match, then lowercases; e.g. 'Zażółć <b>Gęślą</b>' becomes 'zazolc
            // gesla'. It is IMMUTABLE because PostgreSQL accepts only immutable functions in index
            // expressions.
            Sql(@"CREATE OR REPLACE FUNCTION helpdesk.""NormalizeText""(input text)
                    RETURNS text AS
                $BODY$
                BEGIN
                    RETURN  lower(regexp_replace(translate(input, 'ąćęłńóśżźĄĆĘŁŃÓŚŻŹ'::text, 'acelnoszzACELNOSZZ'::text), '<.*?>'::text, ''::text, 'g'::text));
                END;
                $BODY$
                    LANGUAGE plpgsql IMMUTABLE
                    COST 100; ");

            // Queries use this index only if they repeat the exact expression
            // to_tsvector('simple', NormalizeText(Subject)); the 'simple' configuration splits and
            // lowercases words without stemming or stop words.
            Sql(@"
                CREATE INDEX ""Tickets_IX_Subject_Normalized""
                    ON helpdesk.""Tickets""
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk.""NormalizeText""(""Subject"")));
            ");

            // Trigram index on the same normalized expression, serving LIKE, ILIKE and similarity
            // searches that the tsvector index cannot answer.
            Sql(@"
                CREATE INDEX ""Tickets_IX_Subject_Normalized_Trgm""
                    ON helpdesk.""Tickets""
                USING gin
                    (helpdesk.""NormalizeText""(""Subject"") gin_trgm_ops);
            ");

            Sql(@"
                CREATE INDEX ""Tickets_IX_Description_Normalized""
                    ON helpdesk.""Tickets""
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk.""NormalizeText""(""Description"")));
            ");

            Sql(@"
                CREATE INDEX ""Tickets_IX_Description_Normalized_Trgm""
                    ON helpdesk.""Tickets""
                USING gin
                    (helpdesk.""NormalizeText""(""Description"") gin_trgm_ops);
            ");

            Sql(@"
                CREATE INDEX ""Articles_IX_Content_Normalized""
                    ON helpdesk.""Articles""
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk.""NormalizeText""(""Content"")));
            ");

            Sql(@"
                CREATE INDEX ""Articles_IX_Content_Normalized_Trgm""
                    ON helpdesk.""Articles""
                USING gin
                    (helpdesk.""NormalizeText""(""Content"") gin_trgm_ops);
            ");

            Sql(@"
                CREATE INDEX ""Articles_IX_Title_Normalized""
                    ON helpdesk.""Articles""
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk.""NormalizeText""(""Title"")));
            ");

            Sql(@"
                CREATE INDEX ""Articles_IX_Title_Normalized_Trgm""
                    ON helpdesk.""Articles""
                USING gin
                    (helpdesk.""NormalizeText""(""Title"") gin_trgm_ops);
            ");

            // Partial index covering only ConversationMessage rows, so a query must include that
            // Discriminator condition for the planner to use it.
            Sql(@"
                CREATE INDEX ""PrivateMessages_IX_Content_Normalized""
                    ON helpdesk.""PrivateMessages""
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk.""NormalizeText""(""Content"")))
                WHERE ""Discriminator""::text = 'ConversationMessage'::text;
            ");

            Sql(@"
                   CREATE INDEX ""PrivateMessages_IX_Content_Normalized_Trgm""
                       ON helpdesk.""PrivateMessages""
                   USING gin
                       (helpdesk.""NormalizeText""(""Content"") gin_trgm_ops)
                   WHERE ""Discriminator""::text = 'ConversationMessage'::text;
               ");

            // Same partial scheme for RoomEvents, limited to MessageEvent rows.
            Sql(@"
                CREATE INDEX ""RoomEvents_IX_Content_Normalized""
                    ON helpdesk.""RoomEvents""
                USING gin
                    (to_tsvector('simple'::regconfig, helpdesk.""NormalizeText""(""Content"")))
                WHERE ""Discriminator""::text = 'MessageEvent'::text;
            ");

            Sql(@"
                   CREATE INDEX ""RoomEvents_IX_Content_Normalized_Trgm""
                       ON helpdesk.""RoomEvents""
                   USING gin
                       (helpdesk.""NormalizeText""(""Content"") gin_trgm_ops)
                   WHERE ""Discriminator""::text = 'MessageEvent'::text;
               ");

            // Ordinary index whose name is derived from the column; the DropIndex call in Down
            // relies on the same derivation.
            CreateIndex("helpdesk.Tickets", "DisplayId");

            // Data change that sets Handled to true on every still-unhandled HandlerEvents row in
            // Group 1.
            Sql(@"
                UPDATE helpdesk.""HandlerEvents""  
                SET ""Handled"" = True 
                WHERE ""Handled"" IS FALSE AND 
                ""Group""=1
            ");
        }

        public override void Down()
        {
            // The indexes go first because DROP FUNCTION without CASCADE fails while any index
            // expression still references NormalizeText.
            Sql(@"DROP INDEX helpdesk.""Tickets_IX_Description_Normalized_Trgm""");

            Sql(@"DROP INDEX helpdesk.""Tickets_IX_Subject_Normalized_Trgm""");

            Sql(@"DROP INDEX helpdesk.""Articles_IX_Content_Normalized_Trgm""");

            Sql(@"DROP INDEX helpdesk.""Articles_IX_Title_Normalized_Trgm""");

            Sql(@"DROP INDEX helpdesk.""PrivateMessages_IX_Content_Normalized_Trgm""");

            Sql(@"DROP INDEX helpdesk.""RoomEvents_IX_Content_Normalized_Trgm""");

            DropIndex("helpdesk.Tickets", new[] { "DisplayId" });

            Sql(@"DROP INDEX helpdesk.""RoomEvents_IX_Content_Normalized""");

            Sql(@"DROP INDEX helpdesk.""PrivateMessages_IX_Content_Normalized""");

            Sql(@"DROP INDEX helpdesk.""Articles_IX_Title_Normalized""");

            Sql(@"DROP INDEX helpdesk.""Articles_IX_Content_Normalized""");

            Sql(@"DROP INDEX helpdesk.""Tickets_IX_Description_Normalized""");

            Sql(@"DROP INDEX helpdesk.""Tickets_IX_Subject_Normalized""");

            // The (text) signature selects which NormalizeText to drop; pg_trgm stays installed
            // and the HandlerEvents rows keep their Handled values.
            Sql(@"DROP FUNCTION helpdesk.""NormalizeText""(text)");
        }
    }
}
