using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class FixMissingMetricOverRunEvents : DbMigration, IMigrationMetadata
    {
        private const string FixOpenTicketMetrics = @"with brokenTicketMetrics as (
SELECT  brokenTicketMetrics.""Ticket_Id"", brokenTicketMetrics.""Metric_Id""
FROM 
    (SELECT metricEvents.""Metric_Id"",
         metricEvents.""Ticket_Id""
    FROM helpdesk.""TicketMetricEvents"" metricEvents
    GROUP BY  metricEvents.""Metric_Id"", metricEvents.""Ticket_Id""
    ORDER BY  metricEvents.""Metric_Id"" ) brokenTicketMetrics
WHERE NOT EXISTS 
    (SELECT *
    FROM helpdesk.""TicketMetricEvents""
    WHERE brokenTicketMetrics.""Ticket_Id"" = ""Ticket_Id""
            AND brokenTicketMetrics.""Metric_Id"" =""Metric_Id""
            AND ""Type"" = 2 )
        AND EXISTS 
    (SELECT *
    FROM helpdesk.""TicketMetricEvents""
    WHERE brokenTicketMetrics.""Ticket_Id"" = ""Ticket_Id""
            AND brokenTicketMetrics.""Metric_Id"" =""Metric_Id""
            AND ""TransgressionTime"" > '00:00:00' )
            
UNION                    
SELECT  brokenTicketMetrics.""Ticket_Id"", brokenTicketMetrics.""Metric_Id""
FROM 
    (SELECT metricEvents.""Metric_Id"",
         metricEvents.""Ticket_Id""
    FROM helpdesk.""TicketMetricEvents"" metricEvents
    GROUP BY  metricEvents.""Metric_Id"", metricEvents.""Ticket_Id""
    ORDER BY  metricEvents.""Metric_Id"" ) brokenTicketMetrics
WHERE NOT EXISTS 
    (SELECT *
    FROM helpdesk.""TicketMetricEvents""
    WHERE brokenTicketMetrics.""Ticket_Id"" = ""Ticket_Id""
            AND brokenTicketMetrics.""Metric_Id"" =""Metric_Id""
            AND ""Type"" = 2 )
        AND EXISTS 
    (
    select *       
		from ( 
		SELECT *
		    FROM helpdesk.""TicketMetricEvents""
		    Where brokenTicketMetrics.""Ticket_Id"" = ""Ticket_Id""
            AND brokenTicketMetrics.""Metric_Id"" =""Metric_Id""
		        order by ""CreationDate"" desc
		        limit 1) lastMetricEvent
		where ""IsRunning"" = true
		and ""OverRunDate"" is not null
		and ""OverRunDate"" < (now() at time zone 'utc')
    )
),
overRunDates as 
(
	WITH summary AS (
	    SELECT INNER_TME.""Ticket_Id"", 
	           INNER_TME.""Metric_Id"", 
	           INNER_TME.""OverRunDate"", 
	           ROW_NUMBER() OVER(PARTITION BY INNER_TME.""Ticket_Id"",  INNER_TME.""Metric_Id""
	                                 ORDER BY INNER_TME.""CreationDate"" DESC) AS rk
	      FROM helpdesk.""TicketMetricEvents"" INNER_TME
	    join brokenTicketMetrics BTM
	    on BTM.""Ticket_Id"" = INNER_TME.""Ticket_Id""
		AND BTM.""Metric_Id"" = INNER_TME.""Metric_Id""
	    WHERE ""IsRunning"" = true
)
	SELECT s.*
	  FROM summary s
	 WHERE s.rk = 1     
)
INSERT INTO helpdesk.""TicketMetricEvents""(
            ""Id"", ""CreationDate"", ""Type"", ""Metric_Id"", ""Ticket_Id"", ""TransgressionTime"", 
            ""IsRunning"", ""OverRunDate"", ""EventOrigin_Id"")
select uuid_in(md5(random()::text || now()::text)::cstring) as ""Id"", TME.""OverRunDate"" as ""CreationDate"", 2 as ""Type"",  ERR.""Metric_Id"", ERR.""Ticket_Id"", '00:00:00'::interval(6) as ""TransgressionTime"", true as ""IsRunning"", TME.""OverRunDate"", '719a0f73-ca33-43f9-be07-d3174827a5ae'::uuid as ""EventOrigin_Id""
from brokenTicketMetrics ERR
join overRunDates TME
on TME.""Metric_Id"" =  ERR.""Metric_Id""
and TME.""Ticket_Id"" = ERR.""Ticket_Id"";";
        
        private const string FixClosedTicketMetrics = @"with brokenTicketMetrics as (
SELECT  brokenTicketMetrics.""Ticket_Id"", brokenTicketMetrics.""Metric_Id""
FROM 
    (SELECT metricEvents.""Metric_Id"",
         metricEvents.""Ticket_Id""
    FROM helpdesk.""TicketMetricEvents"" metricEvents
    GROUP BY  metricEvents.""Metric_Id"", metricEvents.""Ticket_Id""
    ORDER BY  metricEvents.""Metric_Id"" ) brokenTicketMetrics
WHERE NOT EXISTS 
    (SELECT *
    FROM helpdesk.""TicketMetricEvents""
    WHERE brokenTicketMetrics.""Ticket_Id"" = ""Ticket_Id""
            AND brokenTicketMetrics.""Metric_Id"" =""Metric_Id""
            AND ""Type"" = 2 )
        AND EXISTS 
    (SELECT *
    FROM helpdesk.""TicketMetricEvents""
    WHERE brokenTicketMetrics.""Ticket_Id"" = ""Ticket_Id""
            AND brokenTicketMetrics.""Metric_Id"" =""Metric_Id""
            AND ""TransgressionTime"" > '00:00:00' )
            
UNION                    
SELECT  brokenTicketMetrics.""Ticket_Id"", brokenTicketMetrics.""Metric_Id""
FROM 
    (SELECT metricEvents.""Metric_Id"",
         metricEvents.""Ticket_Id""
    FROM helpdesk.""TicketMetricEvents"" metricEvents
    GROUP BY  metricEvents.""Metric_Id"", metricEvents.""Ticket_Id""
    ORDER BY  metricEvents.""Metric_Id"" ) brokenTicketMetrics
WHERE NOT EXISTS 
    (SELECT *
    FROM helpdesk.""TicketMetricEvents""
    WHERE brokenTicketMetrics.""Ticket_Id"" = ""Ticket_Id""
            AND brokenTicketMetrics.""Metric_Id"" =""Metric_Id""
            AND ""Type"" = 2 )
        AND EXISTS 
    (
    select *       
		from ( 
		SELECT *
		    FROM helpdesk.""TicketMetricEvents""
		    Where brokenTicketMetrics.""Ticket_Id"" = ""Ticket_Id""
            AND brokenTicketMetrics.""Metric_Id"" =""Metric_Id""
		        order by ""CreationDate"" desc
		        limit 1) lastMetricEvent
		where ""IsRunning"" = true
		and ""OverRunDate"" is not null
		and ""OverRunDate"" < (now() at time zone 'utc')
    )
),
overRunDates as 
(
	WITH summary AS (
	    SELECT INNER_TME.""Ticket_Id"", 
	           INNER_TME.""Metric_Id"", 
	           INNER_TME.""CreationDate"" - ""TransgressionTime"" as ""OverRunDate"", 
	           ROW_NUMBER() OVER(PARTITION BY INNER_TME.""Ticket_Id"",  INNER_TME.""Metric_Id""
	                                 ORDER BY INNER_TME.""CreationDate"" DESC) AS rk
	      FROM helpdesk.""TicketMetricEvents"" INNER_TME
	    join brokenTicketMetrics BTM
	    on BTM.""Ticket_Id"" = INNER_TME.""Ticket_Id""
		AND BTM.""Metric_Id"" = INNER_TME.""Metric_Id""
	    WHERE ""IsRunning"" = false
	    And ""Type"" = 6
)
	SELECT s.*
	  FROM summary s
	 WHERE s.rk = 1     
)
INSERT INTO helpdesk.""TicketMetricEvents""(
            ""Id"", ""CreationDate"", ""Type"", ""Metric_Id"", ""Ticket_Id"", ""TransgressionTime"", 
            ""IsRunning"", ""OverRunDate"", ""EventOrigin_Id"")
select uuid_in(md5(random()::text || now()::text)::cstring) as ""Id"", TME.""OverRunDate"" as ""CreationDate"", 2 as ""Type"",  ERR.""Metric_Id"", ERR.""Ticket_Id"", '00:00:00'::interval(6) as ""TransgressionTime"", true as ""IsRunning"", TME.""OverRunDate"", '719a0f73-ca33-43f9-be07-d3174827a5ae'::uuid as ""EventOrigin_Id""
from brokenTicketMetrics ERR
join overRunDates TME
on TME.""Metric_Id"" =  ERR.""Metric_Id""
and TME.""Ticket_Id"" = ERR.""Ticket_Id"";";
        
        const string RemoveSlaRapports = @"DELETE FROM helpdesk.""Reports""
 WHERE ""ReportType"" >= 18;";

        private readonly ResourceManager Resources = new ResourceManager(typeof(FixMissingMetricOverRunEvents));

        public override void Up()
        {
            Sql(FixOpenTicketMetrics);
            Sql(FixClosedTicketMetrics);
            Sql(RemoveSlaRapports);
        }

        public override void Down()
        {
        }

        string IMigrationMetadata.Id
        {
            get { return "201710241143057_FixMissingMetricOverRunEvents"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
