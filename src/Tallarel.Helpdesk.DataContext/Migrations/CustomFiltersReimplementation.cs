namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CustomFiltersReimplementation : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CustomFiltersReimplementation));
        
        public override void Up()
        {
            DropForeignKey("helpdesk.FilterGroups", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings");
            DropForeignKey("helpdesk.UserFilters", "FilterId", "helpdesk.Filters");
            DropForeignKey("helpdesk.UserFilters", "FilterGroup_Id", "helpdesk.FilterGroups");
            DropIndex("helpdesk.FilterGroups", new[] { "UserCustomFiltering_Id" });
            DropIndex("helpdesk.UserFilters", new[] { "FilterId" });
            DropIndex("helpdesk.UserFilters", new[] { "FilterGroup_Id" });
            DropTable("helpdesk.FilterGroups");
            DropTable("helpdesk.UserFilters");
        }
        
        public override void Down()
        {
            {
                CreateTable(
                    "helpdesk.UserFilters",
                    c => new
                        {
                            Id = c.Guid(nullable: false, identity: false, defaultValue: null),
                            AllowDeactivating = c.Boolean(nullable: false),
                            Order = c.Int(nullable: false),
                            FilterGroup_Id = c.Guid(nullable: false),
                            FilterId = c.Guid(nullable: false),
                        })
                    .PrimaryKey(t => t.Id);
                
            }
            
            {
                CreateTable(
                    "helpdesk.FilterGroups",
                    c => new
                        {
                            Id = c.Guid(nullable: false),
                            TicketOriginType = c.Int(nullable: false),
                            UncheckedArgumentHandling = c.Int(nullable: false, defaultValue: 0),
                            StatusArgumentHandling = c.Int(),
                            UserArgumentHandling = c.Int(),
                            DeviceArgumentHandling = c.Int(),
                            OperationArgumentHandling = c.Int(),
                            DepartmentArgumentHandling = c.Int(),
                            CommandArgumentHandling = c.Int(),
                            UserCustomFiltering_Id = c.Guid(nullable: false),
                        })
                    .PrimaryKey(t => t.Id);
                
            }
            
            CreateIndex("helpdesk.UserFilters", "FilterGroup_Id");
            CreateIndex("helpdesk.UserFilters", "FilterId");
            CreateIndex("helpdesk.FilterGroups", "UserCustomFiltering_Id");
            AddForeignKey("helpdesk.UserFilters", "FilterGroup_Id", "helpdesk.FilterGroups", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.UserFilters", "FilterId", "helpdesk.Filters", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.FilterGroups", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings", "Id", cascadeDelete: true);
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201704250843368_CustomFiltersReimplementation"; }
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
