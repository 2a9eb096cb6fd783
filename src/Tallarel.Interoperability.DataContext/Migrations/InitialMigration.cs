/*
 * Builds the "interoperability" schema and removes it again. Up creates tables for bus events and
 * per-handler events, departments, devices, users and user groups, plus the join tables that link
 * them. It then adds two recursive views over those tables and a set of btree indexes through raw
 * SQL. The view and index statements use PostgreSQL syntax (CREATE OR REPLACE VIEW, WITH
 * RECURSIVE, USING btree). Down undoes Up in an order that dependencies allow: foreign keys and
 * views first, then indexes, then tables, with referencing tables before the tables they point at.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class InitialMigration : DbMigration
    {
        /// <summary>
        /// Tables are created before anything that depends on them. BusEvents comes before
        /// HandlerEvents, and Users and UserGroups come before the join tables. The raw SQL views
        /// and indexes run last because they name columns of tables that must already exist.
        /// </summary>
        public override void Up()
        {
            // Id is an identity column stored as BIGINT even though it is declared through c.Int.
            // HandleTimestamp and SerializationDuration are non-nullable, so every row needs a
            // value for them even before the event is handled.
            CreateTable(
                "interoperability.BusEvents",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true, storeType: "BIGINT"),
                        CreationDate = c.DateTime(nullable: false),
                        Handled = c.Boolean(nullable: false),
                        HandleTimestamp = c.DateTime(nullable: false),
                        DomainEventPayload = c.String(),
                        DomainEventType = c.String(),
                        Exception = c.String(),
                        SerializationDuration = c.Time(nullable: false, precision: 6),
                    })
                .PrimaryKey(t => t.Id);
            
            // Departments, Devices, UserGroups and Users take their Id from the caller, not from
            // an identity. Devices.Department_Id is a plain nullable column here, with no foreign
            // key or index declared for it in this migration.
            CreateTable(
                "interoperability.Departments",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(maxLength: 100, storeType: "varchar"),
                        Deleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            CreateTable(
                "interoperability.Devices",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(maxLength: 100, storeType: "varchar"),
                        Department_Id = c.Int(),
                        AgentId = c.Guid(),
                        IsVncEnabled = c.Boolean(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            // BusEvent_Id is the only column here tied to another table: it is a nullable foreign
            // key to BusEvents and is indexed. EventId is a separate required integer with no
            // constraint in this migration.
            CreateTable(
                "interoperability.HandlerEvents",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Group = c.Int(nullable: false),
                        CreationDate = c.DateTime(nullable: false),
                        Handled = c.Boolean(nullable: false),
                        HandlerType = c.String(),
                        DomainEventPayload = c.String(),
                        DomainEventType = c.String(),
                        StartTimestamp = c.DateTime(nullable: false),
                        HandleTimestamp = c.DateTime(nullable: false),
                        DeserializationDuration = c.Time(nullable: false, precision: 6),
                        HandlingDuration = c.Time(nullable: false, precision: 6),
                        Exception = c.String(),
                        EventId = c.Int(nullable: false),
                        BusEvent_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("interoperability.BusEvents", t => t.BusEvent_Id)
                .Index(t => t.BusEvent_Id);
            
            // IdSupervisor gets a named index but no foreign key. Down drops that index by the
            // name "IDX_UserGroup_IdSupervisor", so renaming it here also means renaming it there.
            CreateTable(
                "interoperability.UserGroups",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(maxLength: 100, storeType: "varchar"),
                        Description = c.String(),
                        Deleted = c.Boolean(nullable: false),
                        HasSupervisorAccessToProductivity = c.Boolean(nullable: false),
                        IsImportedFromActiveDirectory = c.Boolean(nullable: false),
                        IdSupervisor = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.IdSupervisor, name: "IDX_UserGroup_IdSupervisor");
            
            // IdSupervisor is nullable and has no constraint here. The UserAllSubordinates view
            // walks this column to build supervisor chains.
            CreateTable(
                "interoperability.Users",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        UserName = c.String(),
                        FullName = c.String(),
                        Email = c.String(),
                        UserRoleHd = c.Int(nullable: false),
                        UserRoleBv = c.Int(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        Activated = c.Boolean(nullable: false),
                        Enabled = c.Boolean(nullable: false),
                        ActivationToken = c.String(),
                        IsImportedFromActiveDirectory = c.Boolean(nullable: false),
                        IdSupervisor = c.Int(),
                        JobTitle = c.String(),
                        PhoneNumber = c.String(),
                        MobilePhone = c.String(),
                        Merged = c.Boolean(nullable: false),
                        ChatPermission = c.Int(nullable: false),
                        AccessDeniedToOthersUsers = c.Boolean(nullable: false),
                        HasAccessToSmartTime = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // The composite key stops the same pair from being stored twice. Only User_Id
            // references Users, with cascade delete, so deleting a user removes the rows where it
            // is User_Id. UserMerged_Id is not constrained.
            CreateTable(
                "interoperability.UserUserMerged",
                c => new
                    {
                        User_Id = c.Int(nullable: false),
                        UserMerged_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.User_Id, t.UserMerged_Id })
                .ForeignKey("interoperability.Users", t => t.User_Id, cascadeDelete: true)
                .Index(t => t.User_Id);
            
            // This is a self-referencing link between groups. The UserAllGroups view reads
            // UserGroup_Id as the containing group and UserGroup_Id1 as the contained one. Both
            // keys point at UserGroups, so they carry explicit names to keep them distinct.
            // Neither has cascade delete, so a group still listed here cannot be deleted until
            // these rows are removed.
            CreateTable(
                "interoperability.UserGroupUserGroups",
                c => new
                    {
                        UserGroup_Id = c.Int(nullable: false),
                        UserGroup_Id1 = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.UserGroup_Id, t.UserGroup_Id1 })
                .ForeignKey("interoperability.UserGroups", t => t.UserGroup_Id, name: "FK_UserGroupsUserGroups_1")
                .ForeignKey("interoperability.UserGroups", t => t.UserGroup_Id1, name: "FK_UserGroupsUserGroups_2")
                .Index(t => t.UserGroup_Id)
                .Index(t => t.UserGroup_Id1);
            
            // These are direct memberships. Cascade delete on both keys removes a membership when
            // either its user or its group is deleted.
            CreateTable(
                "interoperability.UserUserGroups",
                c => new
                    {
                        User_Id = c.Int(nullable: false),
                        UserGroup_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.User_Id, t.UserGroup_Id })
                .ForeignKey("interoperability.Users", t => t.User_Id, cascadeDelete: true)
                .ForeignKey("interoperability.UserGroups", t => t.UserGroup_Id, cascadeDelete: true)
                .Index(t => t.User_Id)
                .Index(t => t.UserGroup_Id);
            
            // The view gives, for each user, every group they belong to directly or through any
            // depth of nesting. For example, user 1 is in group 10, group 10 contains 20 and group
            // 20 contains 30; the view then yields (1,10), (1,20) and (1,30). The recursive part
            // uses UNION, which discards rows already produced, so a cycle of nested groups stops
            // instead of looping. The final UNION merges direct and nested rows without
            // duplicates.
            Sql(@"CREATE OR REPLACE VIEW interoperability.""UserAllGroups"" AS 
                 WITH RECURSIVE groups AS (
                         SELECT ""UserUserGroups"".""User_Id"",
                            ""UserUserGroups"".""UserGroup_Id""
                           FROM interoperability.""UserUserGroups""
                        ), nestedgroups AS (
                         SELECT gr1.""User_Id"",
                            ugug.""UserGroup_Id1"" AS ""UserGroup_Id""
                           FROM interoperability.""UserGroupUserGroups"" ugug
                             JOIN groups gr1 ON gr1.""UserGroup_Id"" = ugug.""UserGroup_Id""
                        UNION
                         SELECT ng.""User_Id"",
                            ugug1.""UserGroup_Id1""
                           FROM nestedgroups ng
                             JOIN interoperability.""UserGroupUserGroups"" ugug1 ON ugug1.""UserGroup_Id"" = ng.""UserGroup_Id""
                        )
                 SELECT nestedgroups.""User_Id"",
                    nestedgroups.""UserGroup_Id""
                   FROM nestedgroups
                UNION
                 SELECT groups.""User_Id"",
                    groups.""UserGroup_Id""
                   FROM groups;");
            // The view pairs each user with every user below them in the IdSupervisor chain. For
            // example, user 1 supervises 2 and user 2 supervises 3; the result is (1,2), (2,3) and
            // (1,3). Users who supervise nobody do not appear. The WHERE ... IS NOT NULL filters
            // make the LEFT JOINs behave as inner joins. The aliases in the recursive branch are
            // ignored, because the column names come from the first branch.
            Sql(@"CREATE OR REPLACE VIEW interoperability.""UserAllSubordinates"" AS 
                 WITH RECURSIVE subordinates AS (
                         SELECT u.""Id"" AS ""User_Id"",
                            x.""Id"" AS ""UserSubordinate_Id""
                           FROM interoperability.""Users"" u
                             LEFT JOIN interoperability.""Users"" x ON x.""IdSupervisor"" = u.""Id""
                          WHERE x.""IdSupervisor"" IS NOT NULL
                        UNION
                         SELECT s.""User_Id"" AS ""UserSubordinate_Id"",
                            u.""Id"" AS ""SubordinateId""
                           FROM subordinates s
                             LEFT JOIN interoperability.""Users"" u ON u.""IdSupervisor"" = s.""UserSubordinate_Id""
                          WHERE u.""IdSupervisor"" IS NOT NULL
                        )
                 SELECT subordinates.""User_Id"",
                    subordinates.""UserSubordinate_Id""
                   FROM subordinates;");
            // These indexes are created in raw SQL so the index method and names can be set. Down
            // does not drop them one by one; they are removed when DropTable drops BusEvents.
            Sql(@"CREATE INDEX ""BusEvents_IX_CreationDate""
                  ON interoperability.""BusEvents""
                  USING btree
                  (""CreationDate"");");
            Sql(@"CREATE INDEX ""BusEvents_IX_HandleTimestamp""
                  ON interoperability.""BusEvents""
                  USING btree
                  (""HandleTimestamp"");");
            // The composite (Handled, CreationDate) index lets a lookup by Handled also be ranged
            // or ordered by CreationDate from the same index.
            Sql(@"CREATE INDEX ""BusEvents_IX_Handled""
                  ON interoperability.""BusEvents""
                  USING btree
                  (""Handled"", ""CreationDate"");");
            // HandlerEvents gets the same set of indexes as BusEvents, plus one on Group. Like
            // those, they go away with the table in Down.
            Sql(@"CREATE INDEX ""HandlerEvents_IX_CreationDate""
                ON interoperability.""HandlerEvents""
                USING btree
                (""CreationDate"");");
            Sql(@"CREATE INDEX ""HandlerEvents_IX_Group""
                ON interoperability.""HandlerEvents""
                USING btree
                (""Group"");");
            Sql(@"CREATE INDEX ""HandlerEvents_IX_HandleTimestamp""
                ON interoperability.""HandlerEvents""
                USING btree
                (""HandleTimestamp"");");
            Sql(@"CREATE INDEX ""HandlerEvents_IX_Handled""
                ON interoperability.""HandlerEvents""
                USING btree
                (""Handled"", ""CreationDate"");");
        }
        
        /// <summary>
        /// Down reverses Up. It first drops the foreign keys, so the tables they join can later be
        /// dropped in any order, then drops the views, explicit indexes and tables.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("interoperability.UserUserMerged", "User_Id", "interoperability.Users");
            DropForeignKey("interoperability.UserUserGroups", "UserGroup_Id", "interoperability.UserGroups");
            DropForeignKey("interoperability.UserUserGroups", "User_Id", "interoperability.Users");
            // The views are dropped before the tables they read, because PostgreSQL refuses to
            // drop a table that a view depends on. IF EXISTS makes each drop a no-op when the view
            // is already gone.
            Sql(@"DROP VIEW IF EXISTS interoperability.""UserAllSubordinates"";");
            Sql(@"DROP VIEW IF EXISTS interoperability.""UserAllGroups"";");
            DropForeignKey("interoperability.UserGroupUserGroups", "UserGroup_Id1", "interoperability.UserGroups");
            DropForeignKey("interoperability.UserGroupUserGroups", "UserGroup_Id", "interoperability.UserGroups");
            DropForeignKey("interoperability.HandlerEvents", "BusEvent_Id", "interoperability.BusEvents");
            // Only indexes declared through the migration API are dropped here. The raw SQL
            // indexes disappear together with their tables.
            DropIndex("interoperability.UserUserGroups", new[] { "UserGroup_Id" });
            DropIndex("interoperability.UserUserGroups", new[] { "User_Id" });
            DropIndex("interoperability.UserGroupUserGroups", new[] { "UserGroup_Id1" });
            DropIndex("interoperability.UserGroupUserGroups", new[] { "UserGroup_Id" });
            DropIndex("interoperability.UserUserMerged", new[] { "User_Id" });
            DropIndex("interoperability.UserGroups", "IDX_UserGroup_IdSupervisor");
            DropIndex("interoperability.HandlerEvents", new[] { "BusEvent_Id" });
            // Join tables are dropped before Users and UserGroups, and HandlerEvents before
            // BusEvents. The tables that others reference therefore go last.
            DropTable("interoperability.UserUserGroups");
            DropTable("interoperability.UserGroupUserGroups");
            DropTable("interoperability.UserUserMerged");
            DropTable("interoperability.Users");
            DropTable("interoperability.UserGroups");
            DropTable("interoperability.HandlerEvents");
            DropTable("interoperability.Devices");
            DropTable("interoperability.Departments");
            DropTable("interoperability.BusEvents");
        }
    }
}
