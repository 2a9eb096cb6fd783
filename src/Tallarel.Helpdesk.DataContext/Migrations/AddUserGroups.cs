/*
 * Adds user groups to the schema. Up creates a groups table and two join tables: one links groups
 * to other groups and one links users to groups. Down undoes this in reverse, dropping foreign
 * keys and indexes before the tables, and the join tables before the groups table they reference.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddUserGroups : DbMigration
    {
        public override void Up()
        {
            // Id is an identity column, so the database assigns each group's key, while Name and
            // Description may be null.
            CreateTable(
                "helpdesk.UserGroups",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        Description = c.String(),
                        IsManaged = c.Boolean(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Both columns reference helpdesk.UserGroups, so the two foreign keys are given
            // explicit names to tell them apart. The composite key lets each group pair appear
            // only once, and with cascade off a group still listed here cannot be deleted until
            // its rows are removed.
            CreateTable(
                "helpdesk.UserGroupUserGroups",
                c => new
                    {
                        UserGroup_Id = c.Int(nullable: false),
                        UserGroup_Id1 = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.UserGroup_Id, t.UserGroup_Id1 })
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroup_Id, cascadeDelete: false, name: "FK_UserGroupUserGroups_UserGroups_UserGroup_Id")
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroup_Id1, cascadeDelete: false, name: "FK_UserGroupUserGroups_UserGroups_UserGroup_Id1")
                .Index(t => t.UserGroup_Id)
                .Index(t => t.UserGroup_Id1);
            
            // Both keys cascade, so deleting a user or a group also deletes its membership rows.
            CreateTable(
                "helpdesk.UserUserGroups",
                c => new
                    {
                        User_Id = c.Int(nullable: false),
                        UserGroup_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.User_Id, t.UserGroup_Id })
                .ForeignKey("helpdesk.Users", t => t.User_Id, cascadeDelete: true)
                .ForeignKey("helpdesk.UserGroups", t => t.UserGroup_Id, cascadeDelete: true)
                .Index(t => t.User_Id)
                .Index(t => t.UserGroup_Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.UserUserGroups", "UserGroup_Id", "helpdesk.UserGroups");
            DropForeignKey("helpdesk.UserUserGroups", "User_Id", "helpdesk.Users");
            // These keys are dropped by the same explicit names given to them in Up.
            DropForeignKey("helpdesk.UserGroupUserGroups", "FK_UserGroupUserGroups_UserGroups_UserGroup_Id1");
            DropForeignKey("helpdesk.UserGroupUserGroups", "FK_UserGroupUserGroups_UserGroups_UserGroup_Id");
            DropIndex("helpdesk.UserUserGroups", new[] { "UserGroup_Id" });
            DropIndex("helpdesk.UserUserGroups", new[] { "User_Id" });
            DropIndex("helpdesk.UserGroupUserGroups", new[] { "UserGroup_Id1" });
            DropIndex("helpdesk.UserGroupUserGroups", new[] { "UserGroup_Id" });
            // The join tables are dropped before helpdesk.UserGroups because they hold foreign
            // keys into it.
            DropTable("helpdesk.UserUserGroups");
            DropTable("helpdesk.UserGroupUserGroups");
            DropTable("helpdesk.UserGroups");
        }
    }
}
