/*
 * Stores one read-only DateTime setting under key 0 in the LocalSettings table on upgrade, and
 * deletes that row on downgrade.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddHelpdeskInstallationDateToSettings : DbMigration
    {
        public override void Up()
        {
            // The value is a timestamp wrapped in double quotes: the latest TicketMigratedEvent
            // time if one exists, else the earliest other ticket event, else the current UTC time.
            // MAX and MIN return one row even on an empty table, so the cross join always yields a
            // value. The insert fails if a row with Id 0 already exists, since Id is the primary
            // key.
            Sql(@"
                INSERT INTO ""helpdesk"".""LocalSettings""(""Id"", ""Type"", ""IsReadOnly"", ""Value"")
                VALUES(
                    0,
                    'System.DateTime',
                    true,
                    (
                        SELECT 
                            '""' || COALESCE(migration.""MigrationTime"", firstTicket.""CreationDate"", NOW() AT TIME ZONE 'UTC') || '""'
                        FROM 
                        (SELECT MAX(""CreationDate"") AS ""MigrationTime"" FROM ""helpdesk"".""TicketEvents"" WHERE ""Discriminator"" = 'TicketMigratedEvent') migration,
                        (SELECT MIN(""CreationDate"") AS ""CreationDate"" FROM ""helpdesk"".""TicketEvents"" WHERE ""Discriminator"" <> 'TicketMigratedEvent') firstTicket
                    )
                );
            ");
        }
        
        public override void Down()
        {
            // Only the row with key 0 is removed, so other settings survive a downgrade.
            Sql(@"DELETE FROM ""helpdesk"".""LocalSettings"" WHERE ""Id"" = 0");
        }
    }
}
