namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CustomViewsWithMultipleArguments : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CustomViewsWithMultipleArguments));

        string IMigrationMetadata.Id
        {
            get { return "201711091402558_CustomViewsWithMultipleArguments"; }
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
            DropForeignKey("helpdesk.ViewConditions", "TicketCategoryViewCondition_Argument_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.ViewConditions", "TicketPriorityViewCondition_Argument_Id", "helpdesk.Priorities");
            DropForeignKey("helpdesk.ViewConditions", "TicketRelatedDeviceViewCondition_Argument_Id", "helpdesk.Devices");
            DropForeignKey("helpdesk.ViewConditions", "TicketRequesterViewCondition_Argument_Id", "helpdesk.Users");
            DropIndex("helpdesk.ViewConditions", "IX_Argument_Id");
            DropIndex("helpdesk.ViewConditions", "IX_Argument_Id1");
            DropIndex("helpdesk.ViewConditions", "IX_Argument_Id2");
            DropIndex("helpdesk.ViewConditions", "IX_Argument_Id3");
            CreateTable(
                "helpdesk.TicketCategoryViewCondition",
                c =>
                    new
                    {
                        ViewConditionsId = c.Guid(nullable: false, defaultValue: new System.Guid("00000000-0000-0000-0000-000000000000"), name: "ViewConditions.Id"),
                        CategoriesId = c.Guid(nullable: false, defaultValue: new System.Guid("00000000-0000-0000-0000-000000000000"), name: "Categories.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.CategoriesId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId)
                .ForeignKey("helpdesk.Categories", t => t.CategoriesId)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.CategoriesId);
            
            CreateTable(
                "helpdesk.TicketPriorityViewCondition",
                c =>
                    new
                    {
                        ViewConditionsId = c.Guid(nullable: false, defaultValue: new System.Guid("00000000-0000-0000-0000-000000000000"), name: "ViewConditions.Id"),
                        PrioritiesId = c.Guid(nullable: false, defaultValue: new System.Guid("00000000-0000-0000-0000-000000000000"), name: "Priorities.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.PrioritiesId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId)
                .ForeignKey("helpdesk.Priorities", t => t.PrioritiesId)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.PrioritiesId);
            
            CreateTable(
                "helpdesk.TicketRelatedDeviceViewCondition",
                c =>
                    new
                    {
                        ViewConditionsId = c.Guid(nullable: false, defaultValue: new System.Guid("00000000-0000-0000-0000-000000000000"), name: "ViewConditions.Id"),
                        DevicesId = c.Int(nullable: false, defaultValue: 0, name: "Devices.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.DevicesId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId)
                .ForeignKey("helpdesk.Devices", t => t.DevicesId)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.DevicesId);
            
            CreateTable(
                "helpdesk.TicketRequesterViewCondition",
                c =>
                    new
                    {
                        ViewConditionsId = c.Guid(nullable: false, defaultValue: new System.Guid("00000000-0000-0000-0000-000000000000"), name: "ViewConditions.Id"),
                        UsersId = c.Int(nullable: false, defaultValue: 0, name: "Users.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.UsersId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId)
                .ForeignKey("helpdesk.Users", t => t.UsersId)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.UsersId);
            
            AddColumn("helpdesk.ViewConditions", "TicketStatusViewCondition_StatusAsString", c => c.String());
            
            Sql(@"INSERT INTO helpdesk.""TicketRelatedDeviceViewCondition""
                    SELECT VC.""Id"" as ""ViewConditions.Id"", 
                          VC.""TicketRelatedDeviceViewCondition_Argument_Id"" as ""Devices.Id""
                      FROM helpdesk.""ViewConditions"" VC
                      JOIN helpdesk.""Views"" V
                      On VC.""View_Conditions_Id"" = V.""Id""
                      WHERE V.""ViewType"" = 0 and VC.""TicketRelatedDeviceViewCondition_Argument_Id"" is not null
                      AND VC.""Discriminator"" = 'TicketRelatedDeviceViewCondition';");

            Sql(@"INSERT INTO helpdesk.""TicketCategoryViewCondition""
                SELECT VC.""Id"" as ""ViewConditions.Id"", 
                      VC.""TicketCategoryViewCondition_Argument_Id"" as ""Categories.Id""
                  FROM helpdesk.""ViewConditions"" VC
                  JOIN helpdesk.""Views"" V
                  On VC.""View_Conditions_Id"" = V.""Id""
                  WHERE V.""ViewType"" = 0 and VC.""TicketCategoryViewCondition_Argument_Id"" is not null
                  AND VC.""Discriminator"" = 'TicketCategoryViewCondition';");

            Sql(@"INSERT INTO helpdesk.""TicketRequesterViewCondition""
                    SELECT VC.""Id"" as ""ViewConditions.Id"", 
                          VC.""TicketRequesterViewCondition_Argument_Id"" as ""Users.Id""
                      FROM helpdesk.""ViewConditions"" VC
                      JOIN helpdesk.""Views"" V
                      On VC.""View_Conditions_Id"" = V.""Id""
                      WHERE V.""ViewType"" = 0 and VC.""TicketRequesterViewCondition_Argument_Id"" is not null
                      AND VC.""Discriminator"" = 'TicketRequesterViewCondition';");

            Sql(@"INSERT INTO helpdesk.""TicketPriorityViewCondition""
                    SELECT VC.""Id"" as ""ViewConditions.Id"", 
                          VC.""TicketPriorityViewCondition_Argument_Id"" as ""Priorities.Id""
                      FROM helpdesk.""ViewConditions"" VC
                      JOIN helpdesk.""Views"" V
                      On VC.""View_Conditions_Id"" = V.""Id""
                      WHERE V.""ViewType"" = 0 and VC.""TicketPriorityViewCondition_Argument_Id"" is not null
                      AND VC.""Discriminator"" = 'TicketPriorityViewCondition';");

            Sql(@"UPDATE helpdesk.""ViewConditions"" SET
                        ""TicketStatusViewCondition_StatusAsString"" = ""TicketStatusViewCondition_Argument""
                    WHERE ""Discriminator"" = 'TicketStatusViewCondition';");

            DropColumn("helpdesk.ViewConditions", "TicketStatusViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "TicketCategoryViewCondition_Argument_Id");
            DropColumn("helpdesk.ViewConditions", "TicketPriorityViewCondition_Argument_Id");
            DropColumn("helpdesk.ViewConditions", "TicketRelatedDeviceViewCondition_Argument_Id");
            DropColumn("helpdesk.ViewConditions", "TicketRequesterViewCondition_Argument_Id");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.ViewConditions", "TicketRequesterViewCondition_Argument_Id", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "TicketRelatedDeviceViewCondition_Argument_Id", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "TicketPriorityViewCondition_Argument_Id", c => c.Guid());
            AddColumn("helpdesk.ViewConditions", "TicketCategoryViewCondition_Argument_Id", c => c.Guid());
            AddColumn("helpdesk.ViewConditions", "TicketStatusViewCondition_Argument", c => c.Int());
            DropForeignKey("helpdesk.TicketRequesterViewCondition", "Users.Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketRequesterViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropForeignKey("helpdesk.TicketRelatedDeviceViewCondition", "Devices.Id", "helpdesk.Devices");
            DropForeignKey("helpdesk.TicketRelatedDeviceViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropForeignKey("helpdesk.TicketPriorityViewCondition", "Priorities.Id", "helpdesk.Priorities");
            DropForeignKey("helpdesk.TicketPriorityViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropForeignKey("helpdesk.TicketCategoryViewCondition", "Categories.Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.TicketCategoryViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropIndex("helpdesk.TicketRequesterViewCondition", new[] { "Users.Id" });
            DropIndex("helpdesk.TicketRequesterViewCondition", new[] { "ViewConditions.Id" });
            DropIndex("helpdesk.TicketRelatedDeviceViewCondition", new[] { "Devices.Id" });
            DropIndex("helpdesk.TicketRelatedDeviceViewCondition", new[] { "ViewConditions.Id" });
            DropIndex("helpdesk.TicketPriorityViewCondition", new[] { "Priorities.Id" });
            DropIndex("helpdesk.TicketPriorityViewCondition", new[] { "ViewConditions.Id" });
            DropIndex("helpdesk.TicketCategoryViewCondition", new[] { "Categories.Id" });
            DropIndex("helpdesk.TicketCategoryViewCondition", new[] { "ViewConditions.Id" });   
            DropColumn("helpdesk.ViewConditions", "TicketStatusViewCondition_StatusAsString");
            DropTable("helpdesk.TicketRequesterViewCondition");
            DropTable("helpdesk.TicketRelatedDeviceViewCondition");
            DropTable("helpdesk.TicketPriorityViewCondition");
            DropTable("helpdesk.TicketCategoryViewCondition");
            CreateIndex("helpdesk.ViewConditions", "TicketRequesterViewCondition_Argument_Id", name: "IX_Argument_Id3");
            CreateIndex("helpdesk.ViewConditions", "TicketRelatedDeviceViewCondition_Argument_Id", name: "IX_Argument_Id2");
            CreateIndex("helpdesk.ViewConditions", "TicketPriorityViewCondition_Argument_Id", name: "IX_Argument_Id1");
            CreateIndex("helpdesk.ViewConditions", "TicketCategoryViewCondition_Argument_Id", name: "IX_Argument_Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketRequesterViewCondition_Argument_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketRelatedDeviceViewCondition_Argument_Id", "helpdesk.Devices", "Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketPriorityViewCondition_Argument_Id", "helpdesk.Priorities", "Id");
            AddForeignKey("helpdesk.ViewConditions", "TicketCategoryViewCondition_Argument_Id", "helpdesk.Categories", "Id");
        }
    }
}
