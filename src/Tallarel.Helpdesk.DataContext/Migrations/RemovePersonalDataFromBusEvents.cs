namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class RemovePersonalDataFromBusEvents : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RemovePersonalDataFromBusEvents));
        
        string IMigrationMetadata.Id
        {
            get { return "202101221103290_RemovePersonalDataFromBusEvents"; }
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
            Sql(@"
                UPDATE
	                helpdesk.""BusEvents""
                    SET
	                    ""DomainEventPayload"" = (
                            CASE WHEN ( ""DomainEventPayload""::json->'Origin'->'User'->>'$id') IS NOT  NULL THEN 
		                    jsonb_set(
			                    ""DomainEventPayload""::jsonb, '{""Origin"",""User""}'::text[],
			                    jsonb_build_object(
				                    'Id',( ""DomainEventPayload""::json->'Origin'->'User'->>'Id')::int, 
                                    'UserRole',( ""DomainEventPayload""::json->'Origin'->'User'->>'UserRoleHd')::int,
			 	                    '$id',( ""DomainEventPayload""::json->'Origin'->'User'->>'$id')::int
			                    ))
                            ELSE 
                        	jsonb_set(
			                    ""DomainEventPayload""::jsonb, '{""Origin"",""User""}'::text[],
			                    jsonb_build_object(
				                    'Id',( ""DomainEventPayload""::json->'Origin'->'User'->>'Id')::int,
                                    'UserRole',( ""DomainEventPayload""::json->'Origin'->'User'->>'UserRoleHd')::int
			                    ))
			            END 
                    )
                   WHERE
	                (""DomainEventPayload""::json->'Origin'->>'Type') = '0'  AND 
                    (""DomainEventPayload""::json->'Origin'->>'UserId') IS NULL", false);
            Sql(@"UPDATE helpdesk.""BusEvents"" 
                SET 
                ""DomainEventPayload"" =  
                    jsonb_set(""DomainEventPayload""::jsonb, '{""Origin"",""User""}'::text[],	 jsonb_build_object('Id',( ""DomainEventPayload""::json->'Origin'->>'UserId')::int))
                WHERE
                ( ""DomainEventPayload""::json->'Origin'->>'Type') = '0' AND 
                ( ""DomainEventPayload""::json->'Origin'->>'UserId') IS NOT NULL", false);
            Sql(@"UPDATE helpdesk.""HandlerEvents"" he 
                SET 
	                 ""DomainEventPayload"" = be.""DomainEventPayload""
                FROM 
 	                helpdesk.""BusEvents"" be 
            
                WHERE
	                ( he.""DomainEventPayload""::json->'Origin'->>'Type') = '0' 	AND be.""Id"" = he.""EventId""
            ", false);
        }
        
        public override void Down()
        {
        }
    }
}
