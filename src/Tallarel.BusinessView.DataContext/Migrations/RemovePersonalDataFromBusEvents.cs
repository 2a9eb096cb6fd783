/*
 * Trims the origin user in stored bus event payloads down to its Id, Deleted and $id fields. It
 * then copies the trimmed payloads onto the handler events that point at those bus events.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RemovePersonalDataFromBusEvents : DbMigration
    {
        public override void Up()
        {
            // jsonb_set replaces the whole Origin.User object with a new one built from three
            // fields, so every other user field is dropped. Only rows whose Origin.Type is the
            // text '0' are changed.
            Sql(@"UPDATE businessview.""BusEvents""  SET 
                ""DomainEventPayload"" =   jsonb_set(""DomainEventPayload""::jsonb, '{""Origin"",""User""}'::text[], 
                    jsonb_build_object(
                        'Id',( ""DomainEventPayload""::json->'Origin'->'User'->>'Id')::int, 
                        'Deleted',( ""DomainEventPayload""::json->'Origin'->'User'->>'Deleted')::boolean,
                        '$id', ( ""DomainEventPayload""::json->'Origin'->'User'->>'$id')::int
                        ) 
                    )
                WHERE 
                ( ""DomainEventPayload""::json->'Origin'->>'Type') = '0'  ");

            // This runs second so that the payload copied from BusEvents is already trimmed. Each
            // handler event is matched to its bus event through EventId.
            Sql(@"UPDATE businessview.""HandlerEvents"" he 
                SET 
	                 ""DomainEventPayload"" = be.""DomainEventPayload""
                FROM 
 	                businessview.""BusEvents"" be 

                WHERE
	                ( he.""DomainEventPayload""::json->'Origin'->>'Type') = '0' 	AND be.""Id"" = he.""EventId""
            ");
        }
        
        public override void Down()
        {
        }
    }
}
