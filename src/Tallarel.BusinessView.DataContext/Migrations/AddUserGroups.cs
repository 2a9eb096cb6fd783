/*
 * Creates the database schema for user groups and undoes it. Up adds a group table and three
 * many-to-many link tables, joining users to groups and groups to other groups, with composite
 * keys, indexes and foreign keys. Down removes the same objects in reverse dependency order:
 * constraints first, then indexes, then tables. Entity Framework runs Up when migrating forward
 * past this migration's Id and Down when rolling back below it.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddUserGroups : DbMigration
    {
        /// <summary>
        /// Creates the referenced UserGroups table before the link tables whose foreign keys point
        /// at it, because a key cannot target a table that does not exist yet.
        /// </summary>
        public override void Up()
        {
            // Id has no identity flag, so the database will not generate values and every insert
            // must supply one; the index on IdSupervisor is named explicitly so Down can drop it
            // by that name.
            CreateTable(
                "businessview.UserGroups",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(),
                        Description = c.String(),
                        Inheritable = c.Boolean(nullable: false),
                        IsLocked = c.Boolean(nullable: false),
                        IdSupervisor = c.Int(nullable: false),
                        IsImportedFromActiveDirectory = c.Boolean(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.IdSupervisor, name: "IDX_UserGroup_IdSupervisor");
            
            // The composite primary key on (User_Id, UserGroup_Id) rejects a second row for the
            // same user and group pair.
            CreateTable(
                "businessview.UserAllGroups",
                c => new
                    {
                        User_Id = c.Int(nullable: false),
                        UserGroup_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.User_Id, t.UserGroup_Id })
                .Index(t => t.User_Id);
            // With cascadeDelete false, deleting a user still referenced here fails until its link
            // rows are removed first.
            AddForeignKey("businessview.UserAllGroups", "User_Id", "businessview.Users", "Id", cascadeDelete: false);
            
            // Links a group to another group; EF appends "1" to the second column because both
            // columns reference UserGroups.Id.
            CreateTable(
                "businessview.UserGroupUserGroups",
                c => new
                    {
                        UserGroup_Id = c.Int(nullable: false),
                        UserGroup_Id1 = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.UserGroup_Id, t.UserGroup_Id1 })
                .Index(t => t.UserGroup_Id)
                .Index(t => t.UserGroup_Id1);
            AddForeignKey("businessview.UserGroupUserGroups", "UserGroup_Id", "businessview.UserGroups", "Id", cascadeDelete: false);
            AddForeignKey("businessview.UserGroupUserGroups", "UserGroup_Id1", "businessview.UserGroups", "Id", cascadeDelete: false);
            
            // A separate user-to-group link table with the same pair key, indexed and constrained
            // on both columns.
            CreateTable(
                "businessview.UserUserGroups",
                c => new
                    {
                        User_Id = c.Int(nullable: false),
                        UserGroup_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.User_Id, t.UserGroup_Id })
                .Index(t => t.User_Id)
                .Index(t => t.UserGroup_Id);
            AddForeignKey("businessview.UserUserGroups", "User_Id", "businessview.Users", "Id", cascadeDelete: false);
            AddForeignKey("businessview.UserUserGroups", "UserGroup_Id", "businessview.UserGroups", "Id", cascadeDelete: false);
            
        }
        
        /// <summary>
        /// Foreign keys go first, because a table cannot be dropped while a constraint still
        /// references it.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("businessview.UserUserGroups", "UserGroup_Id", "businessview.UserGroups");
            DropForeignKey("businessview.UserUserGroups", "User_Id", "businessview.Users");
            DropForeignKey("businessview.UserAllGroups", "User_Id", "businessview.Users");
            DropForeignKey("businessview.UserGroupUserGroups", "UserGroup_Id1", "businessview.UserGroups");
            DropForeignKey("businessview.UserGroupUserGroups", "UserGroup_Id", "businessview.UserGroups");
            DropIndex("businessview.UserUserGroups", new[] { "UserGroup_Id" });
            DropIndex("businessview.UserUserGroups", new[] { "User_Id" });
            DropIndex("businessview.UserGroupUserGroups", new[] { "UserGroup_Id1" });
            DropIndex("businessview.UserGroupUserGroups", new[] { "UserGroup_Id" });
            DropIndex("businessview.UserAllGroups", new[] { "User_Id" });
            // Dropped by name because Up gave this index a custom name instead of the default one.
            DropIndex("businessview.UserGroups", "IDX_UserGroup_IdSupervisor");
            DropTable("businessview.UserUserGroups");
            DropTable("businessview.UserGroupUserGroups");
            DropTable("businessview.UserAllGroups");
            DropTable("businessview.UserGroups");
        }
    }
}
