namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AutomationCustomFiltering : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AutomationCustomFiltering));
        
        string IMigrationMetadata.Id
        {
            get { return "201702210706280_AutomationCustomFiltering"; }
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
            AddColumn("helpdesk.FilterGroups", "FilterType_AutomationFilterType", c => c.Int(nullable: false));
            AddColumn("helpdesk.Filters", "AutomationActionFilter_ActionType", c => c.Int(nullable: false));
            AddColumn("helpdesk.Filters", "AutomationStatusFilter_IsActive", c => c.Boolean());
            AddColumn("helpdesk.Filters", "AutomationTriggerFilter_Trigger", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Filters", "AutomationTriggerFilter_Trigger");
            DropColumn("helpdesk.Filters", "AutomationStatusFilter_IsActive");
            DropColumn("helpdesk.Filters", "AutomationActionFilter_ActionType");
            DropColumn("helpdesk.FilterGroups", "FilterType_AutomationFilterType");
        }
    }
}
