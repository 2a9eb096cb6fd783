/*
 * Adds a non-nullable flag to ticket metric events with an index leading on it, and queues one bus
 * event for each existing ticket.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class TicketMainOverRunEvent : DbMigration {
        public override void Up() {
            // The default of false fills existing rows, which a non-nullable column needs.
            AddColumn("helpdesk.TicketMetricEvents", "IsTicketMainOverRunEvent", c => c.Boolean(nullable: false, defaultValue: false));
            CreateIndex("helpdesk.TicketMetricEvents", new[] { "IsTicketMainOverRunEvent", "OverRunDate" });
            
            // This is a PostgreSQL insert-select: each ticket yields one unhandled row whose
            // payload concatenates its id into JSON, giving for example {"TicketId":"<id>"}.
            Sql(@"INSERT INTO helpdesk.""BusEvents"" (""CreationDate"", ""Handled"", ""DomainEventType"", ""DomainEventPayload"", ""SerializationDuration"")
SELECT NOW() as ""CreationDate"", False as ""Handled"", 
'Tallarel.Helpdesk.Tickets.DomainEvents.NewTicketMetricEventsEvent, Tallarel.Helpdesk.Tickets, Version=1.4.0.19617, Culture=neutral, PublicKeyToken=null' as ""DomainEventType"", 
'{""TicketId"":""'||t.""Id""::text||'""}' as ""DomainEventPayload"",
'00:00:01' as ""SerializationDuration""
FROM helpdesk.""Tickets"" as t");
        }

        public override void Down() {
            // The index is dropped before the column it covers.
            DropIndex("helpdesk.TicketMetricEvents", new[] { "IsTicketMainOverRunEvent", "OverRunDate" });
            DropColumn("helpdesk.TicketMetricEvents", "IsTicketMainOverRunEvent");
        }
    }
}
