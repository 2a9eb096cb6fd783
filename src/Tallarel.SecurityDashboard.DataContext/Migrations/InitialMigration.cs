namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class InitialMigration : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(InitialMigration));
        
        string IMigrationMetadata.Id
        {
            get { return "202011200745000_InitialMigration"; }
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
            CreateTable(
                "securitydashboard.BusEvents",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CreationDate = c.DateTime(nullable: false),
                        DomainEventPayload = c.String(),
                        DomainEventType = c.String(),
                        Exception = c.String(),
                        HandleTimestamp = c.DateTime(nullable: false),
                        Handled = c.Boolean(nullable: false),
                        SerializationDuration = c.Time(nullable: false, precision: 6),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "securitydashboard.Dashboards",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                        ShareLink = c.String(),
                        CreationDate = c.DateTime(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        GridColumns = c.Int(nullable: false),
                        GridRows = c.Int(nullable: false),
                        Locked = c.Boolean(nullable: false),
                        ShareEnabled = c.Boolean(nullable: false),
                        ShareToken = c.String(),
                        ShareTokenRID = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.ShareLink, unique: true);
            
            CreateTable(
                "securitydashboard.SharedDashboardSessions",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Dashboard_Id = c.Guid(nullable: false),
                        CreationDateTime = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("securitydashboard.Dashboards", t => t.Dashboard_Id, cascadeDelete: true)
                .Index(t => t.Dashboard_Id);
            
            CreateTable(
                "securitydashboard.Widgets",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Column = c.Int(nullable: false),
                        MapId = c.Int(),
                        GroupType = c.String(),
                        Dashboard_Id = c.Guid(nullable: false),
                        ApplicationCategory = c.String(),
                        ApplicationCategory1 = c.String(),
                        Categories = c.String(),
                        CategoryFilter = c.Int(),
                        DeviceCounterId = c.Int(),
                        DeviceId = c.Int(),
                        DeviceId1 = c.Int(),
                        DeviceTrustLevel = c.Int(),
                        DeviceType = c.String(),
                        Discriminator = c.String(nullable: false),
                        DisplayRange = c.Int(),
                        DisplayRange1 = c.Int(),
                        DisplayRange2 = c.Int(),
                        FileOperation = c.String(),
                        FilterType = c.Int(),
                        FilterType1 = c.Int(),
                        GroupId = c.String(),
                        GroupId1 = c.String(),
                        GroupId2 = c.Int(),
                        GroupId3 = c.Int(),
                        GroupId4 = c.String(),
                        GroupType1 = c.String(),
                        GroupType2 = c.String(),
                        HardwareResourcesChangeGroup = c.String(),
                        LastUpdateDateTime = c.DateTime(nullable: false),
                        Locked = c.Boolean(nullable: false),
                        MapId1 = c.Int(),
                        MapId2 = c.Int(),
                        MapId3 = c.Int(),
                        MapId4 = c.Int(),
                        ProductivitySorting = c.Int(),
                        Row = c.Int(nullable: false),
                        ServiceId = c.Int(),
                        SoftwareAuditStatus = c.Int(),
                        SoftwareEvent = c.Int(),
                        SortingColumn = c.Int(),
                        StatisticType = c.Int(),
                        WebsiteCategory = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("securitydashboard.Dashboards", t => t.Dashboard_Id, cascadeDelete: true)
                .Index(t => t.Dashboard_Id);
            
            CreateTable(
                "securitydashboard.EmailStamps",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        From_Id = c.Int(),
                        To_Id = c.Int(),
                        CreationDate = c.DateTime(nullable: false),
                        Discriminator = c.String(nullable: false),
                        MessageId = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("interoperability.Users", t => t.From_Id)
                .ForeignKey("interoperability.Users", t => t.To_Id)
                .Index(t => t.From_Id)
                .Index(t => t.To_Id);
            
            CreateTable(
                "securitydashboard.HandlerEvents",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        BusEvent_Id = c.Int(),
                        CreationDate = c.DateTime(nullable: false),
                        DeserializationDuration = c.Time(nullable: false, precision: 6),
                        DomainEventPayload = c.String(),
                        DomainEventType = c.String(),
                        EventId = c.Int(nullable: false),
                        Exception = c.String(),
                        Group = c.Int(nullable: false),
                        HandleTimestamp = c.DateTime(nullable: false),
                        Handled = c.Boolean(nullable: false),
                        HandlerType = c.String(),
                        HandlingDuration = c.Time(nullable: false, precision: 6),
                        StartTimestamp = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("securitydashboard.BusEvents", t => t.BusEvent_Id)
                .Index(t => t.BusEvent_Id);
            
            CreateTable(
                "securitydashboard.LocalEmailMessages",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        CreationDate = c.DateTime(nullable: false),
                        OutgoingEmail = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            Sql(
                @"DO $$
        BEGIN
	            --- PRODUCTION ENVIRONMENT 
                --- functions to convert strings to arrays because arrays are not supported in Entity Framework
                CREATE OR REPLACE FUNCTION securitydashboard.""GetApplicationUsageRanking""(
                    IN user_id citext,
                    IN group_type citext,
                    IN application_group citext)
                  RETURNS TABLE(""Id"" integer,""ApplicationName"" citext, ""TotalTime"" bigint, ""UsersCount"" bigint) AS
                $BODY$
	                SELECT * FROM public.sd_applications_usage_ranking(string_to_array(user_id,',')::int[],group_type,application_group);
                $BODY$
                  LANGUAGE sql VOLATILE
                  COST 100
                  ROWS 1000;

                CREATE OR REPLACE FUNCTION securitydashboard.""GetProcessesUsageRanking""(
                    IN user_id citext,
                    IN group_type citext,
                    IN application_group citext)
                  RETURNS TABLE(""Id"" integer,""ProcessName"" citext, ""TotalTime"" bigint, ""UsersCount"" bigint) AS
                $BODY$
                    SELECT * FROM public.sd_processes_usage_ranking(string_to_array(user_id,',')::int[],group_type,application_group);
                $BODY$
                     LANGUAGE sql VOLATILE
                     COST 100
                     ROWS 1000;

                CREATE OR REPLACE FUNCTION securitydashboard.""GetSoftwareChanges""(
                    IN map_id integer,
                    IN action_ citext)
                  RETURNS TABLE(""Id"" integer,""Action"" text, ""Application"" text, ""DeviceName"" text, ""DeviceIp"" text, ""Severity"" text, ""StartTime"" timestamp without time zone) AS
                $BODY$
	                 SELECT * FROM public.sd_software_changes(map_id,action_);
                $BODY$
                     LANGUAGE sql VOLATILE
                     COST 100
                     ROWS 1000;

               CREATE OR REPLACE FUNCTION securitydashboard.""GetHardwareChanges""(
                    IN map_id integer,
                    IN category_id citext)
                  RETURNS TABLE(""Id"" integer,""Change"" text, ""DeviceName"" text, ""DeviceIp"" text, ""Severity"" text, ""StartTime"" timestamp without time zone) AS
                $BODY$
	                 SELECT * FROM public.sd_hardware_changes(map_id,string_to_array(category_id,',')::int[]);
                $BODY$
                     LANGUAGE sql VOLATILE
                     COST 100
                     ROWS 1000;

               CREATE OR REPLACE FUNCTION securitydashboard.""GetResourceChanges""(
                        IN map_id integer)
                      RETURNS TABLE(""Id"" integer,""Name"" text, ""TypeName"" text, ""Description"" text, ""AlertDate"" timestamp without time zone) AS
                    $BODY$
	                     SELECT * FROM public.sd_assets_alertsgenerated(map_id);
                    $BODY$
                         LANGUAGE sql VOLATILE
                         COST 100
                         ROWS 1000;
        END
        $$ LANGUAGE plpgsql 
            ");
        }
        
        public override void Down()
        {
        }
    }
}
