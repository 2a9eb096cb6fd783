namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.0")]
    public sealed class AddedTicketVisibilitySettings : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddedTicketVisibilitySettings));
        
        string IMigrationMetadata.Id
        {
            get { return "202003250812519_AddedTicketVisibilitySettings"; }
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
                "helpdesk.TicketVisibilitySettings",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        Mode = c.Int(nullable: false),
                        Quantifier = c.Int(nullable: false),
                        Discriminator = c.String(nullable: false, maxLength: 128),
                        User_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.Users", t => t.User_Id)
                .Index(t => t.User_Id);
            
            CreateTable(
                "helpdesk.TicketVisibilityConditions",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        ConditionType = c.Int(nullable: false),
                        Discriminator = c.String(nullable: false, maxLength: 128),
                        TicketVisibilitySettings_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.TicketVisibilitySettings", t => t.TicketVisibilitySettings_Id, cascadeDelete: true)
                .Index(t => t.TicketVisibilitySettings_Id);
            
            CreateTable(
                "helpdesk.TicketCategoryVisibilityConditionCategories",
                c => new
                    {
                        TicketCategoryVisibilityCondition_Id = c.Guid(nullable: false),
                        Category_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => new { t.TicketCategoryVisibilityCondition_Id, t.Category_Id })
                .ForeignKey("helpdesk.TicketVisibilityConditions", t => t.TicketCategoryVisibilityCondition_Id, cascadeDelete: true, name: "TicketCategoryVisibilityConditionCategories_Ticke_1")
                .ForeignKey("helpdesk.Categories", t => t.Category_Id, cascadeDelete: true, name: "TicketCategoryVisibilityConditionCategories_Ticke_2")
                .Index(t => t.TicketCategoryVisibilityCondition_Id)
                .Index(t => t.Category_Id);
            
            CreateTable(
                "helpdesk.TicketRequesterGroupVisibilityConditionUserGroups",
                c => new
                    {
                        TicketRequesterGroupVisibilityCondition_Id = c.Guid(nullable: false),
                        UserGroup_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.TicketRequesterGroupVisibilityCondition_Id, t.UserGroup_Id })
                .ForeignKey("helpdesk.TicketVisibilityConditions", t => t.TicketRequesterGroupVisibilityCondition_Id, cascadeDelete: true, name: "FK_helpdesk.TicketCreatorGroupVisibilityConditionUserGroups_1")
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroup_Id, cascadeDelete: true, name: "FK_helpdesk.TicketCategoryVisibilityConditionCategories_Ticke_2")
                .Index(t => t.TicketRequesterGroupVisibilityCondition_Id)
                .Index(t => t.UserGroup_Id);
            
            AddColumn("helpdesk.Absences", "AccessToAbsentUserTickets", c => c.Boolean(nullable: false, defaultValueSql: "false"));
            
            CreateIndex("helpdesk.Tickets", "LastUpdateDate");

            CreateViews();

            Sql($@"INSERT INTO helpdesk.""TicketVisibilitySettings""(
                ""Id"", ""Mode"", ""Quantifier"", ""Discriminator"", 
                ""User_Id"")
                VALUES ('{Guid.NewGuid()}', {(int)TicketVisibilityMode.Specified}, {(int)ConditionOperator.Or}, '{nameof(DefaultTicketVisibilitySettings)}',  NULL);
            ");

            Sql($@"INSERT INTO helpdesk.""TicketVisibilitySettings""(
                 ""Id"", ""Mode"", ""Quantifier"", ""Discriminator"", 
                 ""User_Id"")
                 SELECT uuid_generate_v4(), {(int)TicketVisibilityMode.Specified}, {(int)ConditionOperator.Or}, '{nameof(UserTicketVisibilitySettings)}',  ""Id"" 
                 FROM helpdesk.""Users"" WHERE ""UserRole""={(int)DomainModel.Users.UserRole.Agent} AND NOT ""Deleted""
             ");
        }

        public void CreateViews()
        {
            Sql(@"CREATE OR REPLACE VIEW helpdesk.""OngoingAbsences"" AS 
                 WITH RECURSIVE rec AS (
                         SELECT ab.""Id"",
                            ab.""StartDate"",
                            ab.""EndDate"",
                            ab.""AbsentUser_Id"",
                            ab.""ReplacementUser_Id"",
                            ab.""AccessToAbsentUserTickets""
                           FROM helpdesk.""Absences"" ab
                             LEFT JOIN helpdesk.""Absences"" replacement ON ab.""ReplacementUser_Id"" = replacement.""AbsentUser_Id"" AND replacement.""StartDate"" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND replacement.""EndDate"" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                          WHERE replacement.""AbsentUser_Id"" IS NULL AND ab.""StartDate"" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND ab.""EndDate"" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                        UNION ALL
                         SELECT ab.""Id"",
                            ab.""StartDate"",
                            ab.""EndDate"",
                            ab.""AbsentUser_Id"",
                            rec_1.""ReplacementUser_Id"",
                            ab.""AccessToAbsentUserTickets""
                           FROM rec rec_1
                             JOIN helpdesk.""Absences"" ab ON ab.""ReplacementUser_Id"" = rec_1.""AbsentUser_Id"" AND ab.""StartDate"" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND ab.""EndDate"" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                        )
                 SELECT rec.""Id"" AS ""Absence_Id"",
                    rec.""StartDate"" AS ""AbsenceStartDate"",
                    rec.""EndDate"" AS ""AbsenceEndDate"",
                    rec.""AbsentUser_Id"",
                    rec.""ReplacementUser_Id"",
                    rec.""AccessToAbsentUserTickets""
                   FROM rec;");
        }
        
        public override void Down()
        {
            Sql(@"
                DROP VIEW helpdesk.""OngoingAbsences"";
                CREATE VIEW helpdesk.""OngoingAbsences"" AS 
                 WITH RECURSIVE rec AS (
                         SELECT ab.""Id"",
                            ab.""StartDate"",
                            ab.""EndDate"",
                            ab.""AbsentUser_Id"",
                            ab.""ReplacementUser_Id""
                           FROM helpdesk.""Absences"" ab
                             LEFT JOIN helpdesk.""Absences"" replacement ON ab.""ReplacementUser_Id"" = replacement.""AbsentUser_Id"" AND replacement.""StartDate"" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND replacement.""EndDate"" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                          WHERE replacement.""AbsentUser_Id"" IS NULL AND ab.""StartDate"" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND ab.""EndDate"" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                        UNION ALL
                         SELECT ab.""Id"",
                            ab.""StartDate"",
                            ab.""EndDate"",
                            ab.""AbsentUser_Id"",
                            rec_1.""ReplacementUser_Id""
                           FROM rec rec_1
                             JOIN helpdesk.""Absences"" ab ON ab.""ReplacementUser_Id"" = rec_1.""AbsentUser_Id"" AND ab.""StartDate"" <= timezone('UTC'::text, CURRENT_TIMESTAMP) AND ab.""EndDate"" > timezone('UTC'::text, CURRENT_TIMESTAMP)
                        )
                 SELECT rec.""Id"" AS ""Absence_Id"",
                    rec.""StartDate"" AS ""AbsenceStartDate"",
                    rec.""EndDate"" AS ""AbsenceEndDate"",
                    rec.""AbsentUser_Id"",
                    rec.""ReplacementUser_Id""
                   FROM rec;");

            DropIndex("helpdesk.Tickets", new[] { "LastUpdateDate" });
            DropForeignKey("helpdesk.TicketVisibilityConditions", "TicketVisibilitySettings_Id", "helpdesk.TicketVisibilitySettings");
            DropForeignKey("helpdesk.TicketVisibilitySettings", "User_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketRequesterGroupVisibilityConditionUserGroups", "FK_helpdesk.TicketCategoryVisibilityConditionCategories_Ticke_2");
            DropForeignKey("helpdesk.TicketRequesterGroupVisibilityConditionUserGroups", "FK_helpdesk.TicketCreatorGroupVisibilityConditionUserGroups_1");
            DropForeignKey("helpdesk.TicketCategoryVisibilityConditionCategories", "TicketCategoryVisibilityConditionCategories_Ticke_2");
            DropForeignKey("helpdesk.TicketCategoryVisibilityConditionCategories", "TicketCategoryVisibilityConditionCategories_Ticke_1");
            DropIndex("helpdesk.TicketRequesterGroupVisibilityConditionUserGroups", new[] { "UserGroup_Id" });
            DropIndex("helpdesk.TicketRequesterGroupVisibilityConditionUserGroups", new[] { "TicketRequesterGroupVisibilityCondition_Id" });
            DropIndex("helpdesk.TicketCategoryVisibilityConditionCategories", new[] { "Category_Id" });
            DropIndex("helpdesk.TicketCategoryVisibilityConditionCategories", new[] { "TicketCategoryVisibilityCondition_Id" });
            DropIndex("helpdesk.TicketVisibilityConditions", new[] { "TicketVisibilitySettings_Id" });
            DropIndex("helpdesk.TicketVisibilitySettings", new[] { "User_Id" });
            DropColumn("helpdesk.Absences", "AccessToAbsentUserTickets");
            DropTable("helpdesk.TicketRequesterGroupVisibilityConditionUserGroups");
            DropTable("helpdesk.TicketCategoryVisibilityConditionCategories");
            DropTable("helpdesk.TicketVisibilityConditions");
            DropTable("helpdesk.TicketVisibilitySettings");
        }
    }
}
