using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class CreationDateIndexOnChatMessages : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CreationDateIndexOnChatMessages));
        
        string IMigrationMetadata.Id
        {
            get { return "202405201932363_CreationDateIndexOnChatMessages"; }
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
            DropIndex("helpdesk.PrivateMessages", new[] { "Receiver_Id" });
            DropIndex("helpdesk.PrivateMessages", new[] { "Sender_Id" });
            DropIndex("helpdesk.RoomEvents", new[] { "Room_Id" });
            CreateIndex("helpdesk.PrivateMessages", new[] { "Sender_Id", "CreationDate" }, name: "IDX_PrivateMessage_Sender_CreationDate");
            CreateIndex("helpdesk.PrivateMessages", new[] { "Receiver_Id", "CreationDate" }, name: "IDX_PrivateMessage_Receiver_CreationDate");
            CreateIndex("helpdesk.RoomEvents", new[] { "Room_Id", "CreationDate" }, name: "IDX_MessageEvent_Room_CreationDate");
            Sql("DELETE FROM helpdesk.\"ConversationStatus\" WHERE \"ConversationStatus\".\"Id\" IN ( SELECT \"ConversationStatus\".\"Id\" FROM helpdesk.\"ConversationStatus\" JOIN interoperability.\"Users\" ON \"ConversationStatus\".\"Interlocutor_Id\" = \"Users\".\"Id\" LEFT JOIN helpdesk.\"PrivateMessages\" as m1 ON m1.\"Receiver_Id\" = \"ConversationStatus\".\"User_Id\" AND m1.\"Sender_Id\" = \"ConversationStatus\".\"Interlocutor_Id\" LEFT JOIN helpdesk.\"PrivateMessages\" as m2 ON m2.\"Sender_Id\" = \"ConversationStatus\".\"User_Id\" AND m2.\"Receiver_Id\" = \"ConversationStatus\".\"Interlocutor_Id\" WHERE \"ConversationStatus\".\"Discriminator\" = 'PrivateConversationStatus' AND m1.\"Id\" IS NULL AND m2.\"Id\" IS NULL AND (\"Users\".\"Deleted\" = True OR \"Merged\" = True) )");
            Sql("UPDATE helpdesk.\"Tickets\" SET \"ApprovalDecisionResult\"=4 WHERE \"ApprovalDecisionResult\" IS NOT NULL AND \"ApprovalDecisionResult\"=1 AND \"Status\"=4 ");
            Sql("CREATE OR REPLACE FUNCTION public.string_agg_replace(state text, input_text text, from_text text, to_text text) RETURNS text AS $$ DECLARE    pattern text := regexp_replace(from_text, '([^[:alnum:]])', '\\\\\\1', 'g'); BEGIN    IF from_text ~ '^[[:alnum:]]' THEN       pattern := '(?<![[:alnum:]])' || pattern;    END IF;    IF from_text ~ '[[:alnum:]]$' THEN       pattern := pattern || '(?![[:alnum:]])';    END IF;    IF state IS NULL OR state = '' THEN       RETURN regexp_replace(input_text, pattern, to_text, 'g');    ELSE       RETURN regexp_replace(state, pattern, to_text, 'g');    END IF; END; $$ LANGUAGE plpgsql;");
            Sql("CREATE OR REPLACE AGGREGATE public.replace_agg(text, text, text) (    SFUNC = public.string_agg_replace,    STYPE = text,    INITCOND = '' );");
            const string emoticons = "emoticons(emoticon, code_point) AS ( VALUES    (':D', 128512),    (':d', 128512),    (':biggrin:', 128512),    (':S', 128533),    (':s', 128533),    (':confused:', 128533),    (':cool:', 128526),    (';(', 128546),    (':cry:', 128546),    ('OO', 128552),    ('Oo', 128552),    ('oO', 128552),    (':eek:', 128552),    (':evil:', 128520),    (':like:', 129505),    ('<3', 129505),    ('^^', 128516),    (':lol:', 128516),    (':love:', 128525),    (':mad:', 128544),    (':mrgreen:', 128519),    (':|', 128528),    (':neutral:', 128528),    (':question:', 129299),    (':P', 128539),    (':p', 128539),    (':razz:', 128539),    (':redface:', 128563),    (':rolleyes:', 128530),    (':(', 128577),    (':sad:', 128577),    (':)', 128578),    (':smile:', 128578),    (':O', 128562),    (':o', 128562),    (':surprised:', 128562),    (':thumbdown:', 128078),    (':thumbup:', 128077),    (':twisted:', 129314),    (';)', 128521),    (':wink:', 128521) )"; 
            Sql($"WITH {emoticons} , r as (       SELECT m.\"Id\", public.replace_agg(m.\"Content\", emoticon, CHR(CAST(code_point AS INTEGER)) ORDER BY LENGTH(emoticon) DESC) AS replaced_content       FROM helpdesk.\"PrivateMessages\" m       JOIN emoticons ON m.\"Content\" LIKE CONCAT('%', emoticons.emoticon, '%')       GROUP BY m.\"Id\" ) UPDATE helpdesk.\"PrivateMessages\" SET \"Content\" = r.replaced_content FROM r WHERE r.\"Id\" = \"PrivateMessages\".\"Id\" ");
            Sql($"WITH {emoticons} , r as (       SELECT m.\"Id\", public.replace_agg(m.\"Content\", emoticon, CHR(CAST(code_point AS INTEGER)) ORDER BY LENGTH(emoticon) DESC) AS replaced_content       FROM helpdesk.\"RoomEvents\" m       JOIN emoticons ON m.\"Content\" LIKE CONCAT('%', emoticons.emoticon, '%')       GROUP BY m.\"Id\" ) UPDATE helpdesk.\"RoomEvents\" SET \"Content\" = r.replaced_content FROM r WHERE r.\"Id\" = \"RoomEvents\".\"Id\" ");
        }
        
        public override void Down()
        {
            DropIndex("helpdesk.RoomEvents", "IDX_MessageEvent_Room_CreationDate");
            DropIndex("helpdesk.PrivateMessages", "IDX_PrivateMessage_Receiver_CreationDate");
            DropIndex("helpdesk.PrivateMessages", "IDX_PrivateMessage_Sender_CreationDate");
            CreateIndex("helpdesk.RoomEvents", "Room_Id");
            CreateIndex("helpdesk.PrivateMessages", "Sender_Id");
            CreateIndex("helpdesk.PrivateMessages", "Receiver_Id");
        }
    }
}
