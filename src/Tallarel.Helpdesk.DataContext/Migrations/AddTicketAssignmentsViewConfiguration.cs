namespace Tallarel.Helpdesk.DataContext.Migrations {

    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddTicketAssignmentsViewConfiguration : DbMigration, IMigrationMetadata {

        #region IMigrationMetadata

        string IMigrationMetadata.Id {
            get { return "201706261058300_AddTicketAssignmentsViewConfiguration"; }
        }

        string IMigrationMetadata.Source {
            get { return null; }
        }

        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }

        #endregion

        public override void Up() {
            CreateTable(
                "helpdesk.TicketAssignmentsViewCondition",
                c => new
                    {
                        ViewConditionsId = c.Guid(nullable: false, identity: false, defaultValue: new Guid("00000000-0000-0000-0000-000000000000"), name: "ViewConditions.Id"),
                        UsersId = c.Int(nullable: false, identity: false, defaultValue: 0, name: "Users.Id"),
                    })
                .PrimaryKey(t => new { t.ViewConditionsId, t.UsersId })
                .ForeignKey("helpdesk.ViewConditions", t => t.ViewConditionsId, cascadeDelete: true)
                .ForeignKey("helpdesk.Users", t => t.UsersId, cascadeDelete: true)
                .Index(t => t.ViewConditionsId)
                .Index(t => t.UsersId);

            #region MigrateOldTableData
            Sql(@"INSERT INTO helpdesk.""TicketAssignmentsViewCondition""( ""ViewConditions.Id"", ""Users.Id"")
                    SELECT VC.""Id"" AS ""ViewConditions.Id"", VC.""TicketAssigneeViewCondition_Argument_Id"" AS ""Users.Id""
                        FROM helpdesk.""ViewConditions_TMP"" VC
                                            JOIN helpdesk.""Views"" V
                            ON VC.""View_Conditions_Id"" = V.""Id""
                        WHERE V.""ViewType"" = 0
                        AND VC.""Discriminator"" = 'TicketAssigneeViewCondition'
                        AND (""TicketAssigneeViewCondition_Operator"" = 0 OR ""TicketAssigneeViewCondition_Operator"" = 1);");
            Sql(@"DROP TABLE helpdesk.""ViewConditions_TMP"";");
            #endregion
        }

        public override void Down() {
            DropForeignKey("helpdesk.TicketAssignmentsViewCondition", "Users.Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketAssignmentsViewCondition", "ViewConditions.Id", "helpdesk.ViewConditions");
            DropIndex("helpdesk.TicketAssignmentsViewCondition", new[] { "Users.Id" });
            DropIndex("helpdesk.TicketAssignmentsViewCondition", new[] { "ViewConditions.Id" });
            DropTable("helpdesk.TicketAssignmentsViewCondition");
        }
        
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AddTicketAssignmentsViewConfiguration));
    }
}
