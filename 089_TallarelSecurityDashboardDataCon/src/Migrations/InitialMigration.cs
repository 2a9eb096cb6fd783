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
                        CreatedDate = c.DateTime(nullable: false),
                        Error = c.Boolean(nullable: false),
                        StartDate = c.DateTime(nullable: false),
                        Status = c.String(),
                        Error_Message = c.String(),
                        Stack = c.String(),
                        EndDate = c.Time(nullable: false, precision: 6),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "securitydashboard.Dashboards",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Name = c.String(nullable: false),
                        Create = c.Boolean(nullable: false),
                        Delete = c.Boolean(nullable: false),
                        UserId = c.Int(nullable: false),
                        ProfileId = c.Int(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        IsPublic = c.Boolean(nullable: false),
                        DocumentType = c.String(nullable: false),
                        Filter = c.String(),
                        ShareLink = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.ShareLink, unique: true);
            
            CreateTable(
                "securitydashboard.SharedDashboardSessions",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        SessionDate = c.DateTime(nullable: false),
                        Dashboard_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("securitydashboard.Dashboards", t => t.Dashboard_Id, cascadeDelete: true)
                .Index(t => t.Dashboard_Id);
            
            CreateTable(
                "securitydashboard.Widgets",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        RefreshInterval = c.Int(nullable: false),
                        Column = c.Int(nullable: false),
                        Filter = c.Boolean(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        LastModify = c.String(),
                        SortIndex = c.Int(),
                        WidgetInsertId = c.String(),
                        TimeGroup = c.String(),
                        ComputerGroupId = c.Int(),
                        TotalDays = c.Int(),
                        Pivot = c.Int(),
                        CustomTimeGroup = c.String(),
                        CustomTimeLeft = c.String(),
                        CustomTimeRight = c.String(),
                        HoursOfRestFrom = c.Int(),
                        HoursOfRestTo = c.Int(),
                        WeekRestFrom = c.Int(),
                        WeekRestTo = c.Int(),
                        PermissionTypeFilter = c.String(),
                        SoftwareId = c.Int(),
                        GroupBy = c.String(),
                        MaxCount = c.Int(),
                        ComputerGroupByOrg = c.Int(),
                        ComputerGroupByOrgLeft = c.Int(),
                        ComputerGroupByOrgRight = c.Int(),
                        DaysBack = c.Int(),
                        TopCount = c.Int(),
                        SeverityLevel = c.Int(),
                        ChartType = c.Int(),
                        DeviceGroupId = c.Int(),
                        UserGroupId = c.Int(),
                        ThresholdValue = c.Int(),
                        AlertTypeId = c.Int(),
                        IntrusionPreventionGroupBy = c.String(),
                        Action = c.String(),
                        MapId = c.Int(),
                        GroupType = c.String(),
                        ApplicationGroup = c.String(),
                        ApplicationGroupId = c.Int(),
                        CategoryIds = c.String(),
                        IntrusionPreventionId = c.String(nullable: false, maxLength: 128),
                        Dashboard_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("securitydashboard.Dashboards", t => t.Dashboard_Id, cascadeDelete: true)
                .Index(t => t.Dashboard_Id);
            
            CreateTable(
                "securitydashboard.EmailStamps",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        DeviceIdentifier = c.String(),
                        DateStamp = c.DateTime(nullable: false),
                        ProfileId = c.String(nullable: false, maxLength: 128),
                        From_Id = c.Int(),
                        To_Id = c.Int(),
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
                        Priority = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        IsOrganizationRequired = c.Boolean(nullable: false),
                        OrganizationId = c.Int(nullable: false),
                        ExecuteDate = c.DateTime(nullable: false),
                        Status = c.String(),
                        Error_Message = c.String(),
                        Stack = c.String(),
                        EventType = c.String(),
                        EndDate = c.DateTime(nullable: false),
                        ExecutionTime = c.Time(nullable: false, precision: 6),
                        WaitTime = c.Time(nullable: false, precision: 6),
                        BusEvent_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("securitydashboard.BusEvents", t => t.BusEvent_Id)
                .Index(t => t.BusEvent_Id);
            
            CreateTable(
                "securitydashboard.LocalEmailMessages",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Message = c.String(),
                        ExceptionDate = c.DateTime(nullable: false),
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
