namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Linq;
    using System.Resources;

    /// <summary>
    /// This migration:
    /// 1. Creates new table TicketAssignmentConditions, CategoryCategoryTicketAssignmentConditions, DepartmentDepartmentTicketAssignmentConditions,and RequesterUserGroupsTicketAssignmentConditionUserGroups
    /// 2. Migrate data TicketAssignmentCategories
    /// 3. Migrate TicketAssignmentDepartments
    /// 4. Adds column QuantifierTicketAssignment on TicketAssignments Table
    /// 5. Removing TicketAssignmentCategories and TicketAssignmentDepartments old tables
    /// </summary>
    [GeneratedCode("EntityFramework.Migrations", "6.4.0")]
    public sealed class AddedNewTicketAssignment : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddedNewTicketAssignment));

        string IMigrationMetadata.Id
        {
            get { return "202003121229375_AddedNewTicketAssignment"; }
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
            Sql("CREATE EXTENSION IF NOT EXISTS \"uuid-ossp\"");

            DropForeignKey("helpdesk.TicketAssignmentCategories", "TicketAssignment_Id", "helpdesk.TicketAssignments");
            DropForeignKey("helpdesk.TicketAssignmentCategories", "Category_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.TicketAssignmentDepartments", "TicketAssignment_Id", "helpdesk.TicketAssignments");
            DropForeignKey("helpdesk.TicketAssignmentDepartments", "Department_Id", "helpdesk.Departments");
            DropIndex("helpdesk.TicketAssignmentCategories", new[] { "TicketAssignment_Id" });
            DropIndex("helpdesk.TicketAssignmentCategories", new[] { "Category_Id" });
            DropIndex("helpdesk.TicketAssignmentDepartments", new[] { "TicketAssignment_Id" });
            DropIndex("helpdesk.TicketAssignmentDepartments", new[] { "Department_Id" });
            
            CreateTable(
                "helpdesk.TicketAssignmentConditions",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        AssignmentDepartmentCondition = c.Int(),
                        Discriminator = c.String(nullable: false, maxLength: 128),
                        TicketAssignment_Id = c.Guid(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("helpdesk.TicketAssignments", t => t.TicketAssignment_Id)
                .Index(t => t.TicketAssignment_Id);
            
            CreateTable(
                "helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGroups",
                c => new
                    {
                        RequesterUserGroupsTicketAssignmentCondition_Id = c.Guid(nullable: false),
                        UserGroup_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.RequesterUserGroupsTicketAssignmentCondition_Id, t.UserGroup_Id })
                .ForeignKey("helpdesk.TicketAssignmentConditions", t => t.RequesterUserGroupsTicketAssignmentCondition_Id, cascadeDelete: true, name: "FKRUGTACID")
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroup_Id, cascadeDelete: true, name: "FKUGID")
                .Index(t => t.RequesterUserGroupsTicketAssignmentCondition_Id, name: "IRUGTACID")
                .Index(t => t.UserGroup_Id, name: "IUGID");
            
            CreateTable(
                "helpdesk.CategoryCategoryTicketAssignmentConditions",
                c => new
                    {
                        Category_Id = c.Guid(nullable: false),
                        CategoryTicketAssignmentCondition_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => new { t.Category_Id, t.CategoryTicketAssignmentCondition_Id })
                .ForeignKey("helpdesk.Categories", t => t.Category_Id, cascadeDelete: true, name: "FKCID")
                .ForeignKey("helpdesk.TicketAssignmentConditions", t => t.CategoryTicketAssignmentCondition_Id, cascadeDelete: true, name: "FKTACID")
                .Index(t => t.Category_Id, name: "ICID")
                .Index(t => t.CategoryTicketAssignmentCondition_Id, name: "ITACID");
            
            CreateTable(
                "helpdesk.DepartmentDepartmentTicketAssignmentConditions",
                c => new
                    {
                        Department_Id = c.Int(nullable: false),
                        DepartmentTicketAssignmentCondition_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => new { t.Department_Id, t.DepartmentTicketAssignmentCondition_Id })
                .ForeignKey("helpdesk.Departments", t => t.Department_Id, cascadeDelete: true, name: "FKDID")
                .ForeignKey("helpdesk.TicketAssignmentConditions", t => t.DepartmentTicketAssignmentCondition_Id, cascadeDelete: true, name: "FKDTACID")
                .Index(t => t.Department_Id, name: "IDID")
                .Index(t => t.DepartmentTicketAssignmentCondition_Id, name: "IDTACID");
            AddColumn("helpdesk.TicketAssignments", "QuantifierTicketAssignment", c => c.Int(nullable: false, defaultValue: 1));
            MigrateUp();
            DropColumn("helpdesk.TicketAssignments", "AssignmentCategoryCondition");
            DropColumn("helpdesk.TicketAssignments", "AssignmentDepartmentCondition");
            DropTable("helpdesk.TicketAssignmentCategories");
            DropTable("helpdesk.TicketAssignmentDepartments");
        }
        
        public void MigrateUp()
        {

            Sql(@"UPDATE helpdesk.""TicketAssignments"" SET ""QuantifierTicketAssignment"" = 0 WHERE ""AssignmentCategoryCondition"" = 1 and ""AssignmentDepartmentCondition"" = 5");

            //Migrate TicketAssignmentCategories
            Sql(@"INSERT INTO ""helpdesk"".""TicketAssignmentConditions"" 
                SELECT uuid_generate_v4(), null, 'CategoryTicketAssignmentCondition', ""TicketAssignment_Id"" 
                FROM helpdesk.""TicketAssignmentCategories""
                GROUP BY ""TicketAssignment_Id""");

            Sql(@"INSERT INTO ""helpdesk"".""CategoryCategoryTicketAssignmentConditions""
                SELECT tac.""Category_Id"", tacn.""Id""
                FROM helpdesk.""TicketAssignmentCategories"" as tac
                LEFT JOIN ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tac.""TicketAssignment_Id"" = tacn.""TicketAssignment_Id""");

            //Migrate in helpdesk.TicketAssignmentDepartments with helpdesk.DepartmentDepartmentTicketAssignmentConditions
            Sql(@"INSERT INTO ""helpdesk"".""TicketAssignmentConditions""
                SELECT uuid_generate_v4(), 0, 'DepartmentTicketAssignmentCondition', ta.""Id""
                FROM helpdesk.""TicketAssignments"" as ta
                WHERE ta.""AssignmentDepartmentCondition"" = 1");

            Sql(@"INSERT INTO ""helpdesk"".""TicketAssignmentConditions""
                SELECT uuid_generate_v4(), 1, 'DepartmentTicketAssignmentCondition', ta.""Id""
                FROM helpdesk.""TicketAssignments"" as ta
                WHERE ta.""AssignmentDepartmentCondition"" = 4");

            Sql(@"INSERT INTO ""helpdesk"".""TicketAssignmentConditions""
                SELECT uuid_generate_v4(), 2, 'DepartmentTicketAssignmentCondition', ta.""Id""
                FROM helpdesk.""TicketAssignments"" as ta
                WHERE ta.""AssignmentDepartmentCondition"" = 2");

            Sql(@"INSERT INTO ""helpdesk"".""DepartmentDepartmentTicketAssignmentConditions""
                SELECT tad.""Department_Id"", tacn.""Id""
                FROM helpdesk.""TicketAssignmentDepartments"" as tad
                LEFT JOIN ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tad.""TicketAssignment_Id"" = tacn.""TicketAssignment_Id""
                where tacn.""AssignmentDepartmentCondition"" = 2");

            Sql(@"INSERT INTO ""helpdesk"".""TicketAssignmentConditions""
                SELECT uuid_generate_v4(), 3, 'DepartmentTicketAssignmentCondition', ta.""Id""
                FROM helpdesk.""TicketAssignments"" as ta
                WHERE ta.""AssignmentDepartmentCondition"" = 6");

            Sql(@"INSERT INTO ""helpdesk"".""DepartmentDepartmentTicketAssignmentConditions""
                SELECT tad.""Department_Id"", tacn.""Id""
                FROM helpdesk.""TicketAssignmentDepartments"" as tad
                LEFT JOIN ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tad.""TicketAssignment_Id"" = tacn.""TicketAssignment_Id""
                where tacn.""AssignmentDepartmentCondition"" = 3");
        }

        public void MigrateDown()
        {
            Sql(@"UPDATE helpdesk.""TicketAssignments"" SET ""AssignmentCategoryCondition"" = 1, ""AssignmentDepartmentCondition"" = 5 WHERE ""QuantifierTicketAssignment"" = 0");

            Sql(@"UPDATE helpdesk.""TicketAssignments""
                    SET ""AssignmentDepartmentCondition"" = 5
                    where ""Id"" in (
                    select tacn.""TicketAssignment_Id""
                    FROM ""helpdesk"".""TicketAssignmentConditions"" as tacn 
                    left join helpdesk.""CategoryCategoryTicketAssignmentConditions"" as cat
                    on cat.""CategoryTicketAssignmentCondition_Id"" = tacn.""Id""
                    group by tacn.""TicketAssignment_Id""
                    having count(tacn.""AssignmentDepartmentCondition"") = 0 and count(cat.""Category_Id"") >= 1)");

            Sql(@"UPDATE helpdesk.""TicketAssignments""
                SET ""AssignmentCategoryCondition"" = 2
                where ""Id"" in ( 
                select ta.""Id"" FROM helpdesk.""TicketAssignments"" as ta
                left join ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tacn.""TicketAssignment_Id"" = ta.""Id""
                left join helpdesk.""CategoryCategoryTicketAssignmentConditions"" as cat
                on cat.""CategoryTicketAssignmentCondition_Id"" = tacn.""Id""
                where ta.""QuantifierTicketAssignment"" = 1 and cat.""Category_Id"" is not null)");

            Sql(@"INSERT INTO helpdesk.""TicketAssignmentCategories""
                select ta.""Id"", cat.""Category_Id""
                FROM helpdesk.""TicketAssignments"" as ta
                left join ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tacn.""TicketAssignment_Id"" = ta.""Id""
                left join helpdesk.""CategoryCategoryTicketAssignmentConditions"" as cat
                on cat.""CategoryTicketAssignmentCondition_Id"" = tacn.""Id""
                where ta.""QuantifierTicketAssignment"" = 1 and cat.""Category_Id"" is not null");

            Sql(@"UPDATE helpdesk.""TicketAssignments""
                SET ""AssignmentDepartmentCondition"" = 1
                where ""Id"" in ( 
                select ta.""Id"" FROM helpdesk.""TicketAssignments"" as ta
                left join ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tacn.""TicketAssignment_Id"" = ta.""Id""
                where ta.""QuantifierTicketAssignment"" = 1 and tacn.""AssignmentDepartmentCondition"" = 0)");

            Sql(@"UPDATE helpdesk.""TicketAssignments""
                SET ""AssignmentDepartmentCondition"" = 4
                where ""Id"" in ( 
                select ta.""Id"" FROM helpdesk.""TicketAssignments"" as ta
                left join ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tacn.""TicketAssignment_Id"" = ta.""Id""
                where ta.""QuantifierTicketAssignment"" = 1 and tacn.""AssignmentDepartmentCondition"" = 1)");

            Sql(@"UPDATE helpdesk.""TicketAssignments""
                SET ""AssignmentDepartmentCondition"" = 2
                where ""Id"" in ( 
                select ta.""Id"" FROM helpdesk.""TicketAssignments"" as ta
                left join ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tacn.""TicketAssignment_Id"" = ta.""Id""
                left join helpdesk.""DepartmentDepartmentTicketAssignmentConditions"" as dat
                on dat.""DepartmentTicketAssignmentCondition_Id"" = tacn.""Id""
                where ta.""QuantifierTicketAssignment"" = 1 and dat.""Department_Id"" is not null
                and tacn.""AssignmentDepartmentCondition"" = 2)");

            Sql(@"INSERT INTO helpdesk.""TicketAssignmentDepartments""
                select ta.""Id"", dat.""Department_Id""
                FROM helpdesk.""TicketAssignments"" as ta
                left join ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tacn.""TicketAssignment_Id"" = ta.""Id""
                left join helpdesk.""DepartmentDepartmentTicketAssignmentConditions"" as dat
                on dat.""DepartmentTicketAssignmentCondition_Id"" = tacn.""Id""
                where ta.""QuantifierTicketAssignment"" = 1 and dat.""Department_Id"" is not null 
	                and tacn.""AssignmentDepartmentCondition"" = 2");

            Sql(@"UPDATE helpdesk.""TicketAssignments""
                SET ""AssignmentDepartmentCondition"" = 6
                where ""Id"" in ( 
                select ta.""Id"" FROM helpdesk.""TicketAssignments"" as ta
                left join ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tacn.""TicketAssignment_Id"" = ta.""Id""
                left join helpdesk.""DepartmentDepartmentTicketAssignmentConditions"" as dat
                on dat.""DepartmentTicketAssignmentCondition_Id"" = tacn.""Id""
                where ta.""QuantifierTicketAssignment"" = 1 and dat.""Department_Id"" is not null
                and tacn.""AssignmentDepartmentCondition"" = 3)");

            Sql(@"INSERT INTO helpdesk.""TicketAssignmentDepartments""
                select ta.""Id"", dat.""Department_Id""
                FROM helpdesk.""TicketAssignments"" as ta
                left join ""helpdesk"".""TicketAssignmentConditions"" as tacn
                on tacn.""TicketAssignment_Id"" = ta.""Id""
                left join helpdesk.""DepartmentDepartmentTicketAssignmentConditions"" as dat
                on dat.""DepartmentTicketAssignmentCondition_Id"" = tacn.""Id""
                where ta.""QuantifierTicketAssignment"" = 1 and dat.""Department_Id"" is not null 
	                and tacn.""AssignmentDepartmentCondition"" = 3");
        }

        public override void Down()
        {
            CreateTable(
                "helpdesk.TicketAssignmentDepartments",
                c => new
                    {
                        TicketAssignment_Id = c.Guid(nullable: false),
                        Department_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.TicketAssignment_Id, t.Department_Id });
            
            CreateTable(
                "helpdesk.TicketAssignmentCategories",
                c => new
                    {
                        TicketAssignment_Id = c.Guid(nullable: false),
                        Category_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => new { t.TicketAssignment_Id, t.Category_Id });
            
            AddColumn("helpdesk.TicketAssignments", "AssignmentDepartmentCondition", c => c.Int(nullable: false, defaultValue: 1));
            AddColumn("helpdesk.TicketAssignments", "AssignmentCategoryCondition", c => c.Int(nullable: false, defaultValue: 1));
            CreateIndex("helpdesk.TicketAssignmentDepartments", "Department_Id");
            CreateIndex("helpdesk.TicketAssignmentDepartments", "TicketAssignment_Id");
            CreateIndex("helpdesk.TicketAssignmentCategories", "Category_Id");
            CreateIndex("helpdesk.TicketAssignmentCategories", "TicketAssignment_Id");
            AddForeignKey("helpdesk.TicketAssignmentDepartments", "Department_Id", "helpdesk.Departments", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.TicketAssignmentDepartments", "TicketAssignment_Id", "helpdesk.TicketAssignments", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.TicketAssignmentCategories", "Category_Id", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.TicketAssignmentCategories", "TicketAssignment_Id", "helpdesk.TicketAssignments", "Id", cascadeDelete: true);

            MigrateDown();

            DropForeignKey("helpdesk.DepartmentDepartmentTicketAssignmentConditions", "FKDTACID");
            DropForeignKey("helpdesk.DepartmentDepartmentTicketAssignmentConditions", "FKDID");
            DropForeignKey("helpdesk.CategoryCategoryTicketAssignmentConditions", "FKTACID");
            DropForeignKey("helpdesk.CategoryCategoryTicketAssignmentConditions", "FKCID");
            DropForeignKey("helpdesk.TicketAssignmentConditions", "TicketAssignment_Id", "helpdesk.TicketAssignments");
            DropForeignKey("helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGroups", "FKUGID");
            DropForeignKey("helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGroups", "FKRUGTACID");
            DropIndex("helpdesk.DepartmentDepartmentTicketAssignmentConditions", "IDTACID");
            DropIndex("helpdesk.DepartmentDepartmentTicketAssignmentConditions", "IDID");
            DropIndex("helpdesk.CategoryCategoryTicketAssignmentConditions", "ITACID");
            DropIndex("helpdesk.CategoryCategoryTicketAssignmentConditions", "ICID");
            DropIndex("helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGroups", "IUGID");
            DropIndex("helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGroups", "IRUGTACID");
            DropIndex("helpdesk.TicketAssignmentConditions", new[] { "TicketAssignment_Id" });
            DropColumn("helpdesk.TicketAssignments", "QuantifierTicketAssignment");
            DropTable("helpdesk.DepartmentDepartmentTicketAssignmentConditions");
            DropTable("helpdesk.CategoryCategoryTicketAssignmentConditions");
            DropTable("helpdesk.RequesterUserGroupsTicketAssignmentConditionUserGroups");
            DropTable("helpdesk.TicketAssignmentConditions");
        }
    }
}
