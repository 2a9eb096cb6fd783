namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class NpgSqlDefaultDateTimeFix : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NpgSqlDefaultDateTimeFix));

        string IMigrationMetadata.Id
        {
            get { return "201609131254218_NpgSqlDefaultDateTimeFix"; }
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
            AlterColumn("helpdesk.Articles", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""Articles""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.Articles", "LastUpdateDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""Articles""
                   SET ""LastUpdateDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""LastUpdateDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.AutomationRuns", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""AutomationRuns""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.Automations", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""Automations""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.BusEvents", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""BusEvents""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.BusEvents", "HandleTimestamp", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""BusEvents""
                   SET ""HandleTimestamp""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""HandleTimestamp"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.ConversationStatus", "LastEventDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""ConversationStatus""
                   SET ""LastEventDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""LastEventDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.EmailStamps", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""EmailStamps""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.HandlerEvents", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""HandlerEvents""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.HandlerEvents", "StartTimestamp", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""HandlerEvents""
                   SET ""StartTimestamp""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""StartTimestamp"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.HandlerEvents", "HandleTimestamp", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""HandlerEvents""
                   SET ""HandleTimestamp""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""HandleTimestamp"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.LocalEmailMessages", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""LocalEmailMessages""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.PrivateMessages", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""PrivateMessages""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.RoomEvents", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""RoomEvents""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.TicketAssignments", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""TicketAssignments""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.TicketEvents", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""TicketEvents""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.Tickets", "CreationDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""Tickets""
                   SET ""CreationDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""CreationDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.Tickets", "LastUpdateDate", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""Tickets""
                   SET ""LastUpdateDate""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""LastUpdateDate"" = '-infinity'::timestamp without time zone;");

            AlterColumn("helpdesk.Tickets", "LastUpdateDateForEndUser", c => c.DateTime(nullable: false, defaultValueSql: "'0001-01-01 00:00:00'::timestamp without time zone"));
            Sql(@"UPDATE helpdesk.""Tickets""
                   SET ""LastUpdateDateForEndUser""='0001-01-01 00:00:00'::timestamp without time zone
                  WHERE ""LastUpdateDateForEndUser"" = '-infinity'::timestamp without time zone;");
        }
        
        public override void Down()
        {
        }
    }
}
