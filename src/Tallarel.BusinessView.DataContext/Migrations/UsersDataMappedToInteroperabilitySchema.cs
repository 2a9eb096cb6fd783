/*
 * Moves user and group data out of the businessview schema into the interoperability schema.
 * Language and settings go into a new UserDetails table keyed per user. Up first copies rows,
 * inserting only ids that are missing and updating rows that already exist. It then repoints
 * businessview foreign keys at the interoperability tables and drops the old views and helpdesk
 * tables. The copies have to finish before the constraints are re-added, because each new
 * constraint checks that its referenced rows exist. Down reshapes the schema back through column,
 * table and schema moves; it does not copy any data.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UsersDataMappedToInteroperabilitySchema : DbMigration
    {
        public override void Up()
        {
            // User_Id is nullable and references interoperability.Users. The detail rows inserted
            // further down therefore need their users copied first.
            this.CreateTable( 
                "businessview.UserDetails",
                c => new 
                    {
                        Id = c.Guid(nullable: false),
                        UserLanguage = c.String(),
                        UserSettings = c.String(),
                        User_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("interoperability.Users", t => t.User_Id)
                .Index(t => t.User_Id);
            
            // Only users missing from interoperability are inserted, so rerunning or overlapping
            // data never duplicates keys; UserRoleBv takes the old role, while UserRoleHd starts
            // at 0.
            Sql(@"INSERT INTO interoperability.""Users""(
                    ""Id"", ""UserName"", ""Email"", ""FullName"", ""UserRoleHd"", ""UserRoleBv"", 
                    ""HasAccessToSmartTime"", ""Enabled"", ""Activated"", ""ActivationToken"", 
                    ""IsImportedFromActiveDirectory"", ""IdSupervisor"", ""JobTitle"", 
                    ""PhoneNumber"", ""MobilePhone"", ""AccessDeniedToOthersUsers"", ""ChatPermission"", 
                    ""Deleted"", ""Merged"")
                SELECT ""Id"", ""UserName"", ""Email"", ""FullName"",0, ""UserRole"",false, ""Enabled"", 
                    ""Activated"", null, ""IsImportedFromActiveDirectory"",""IdUserSupervisor"",""JobTitle"",""PhoneNumber"", ""MobilePhone"", ""AccessDeniedToOthersUsers"", 0, 
                    ""Deleted"", ""Merged""
                    FROM businessview.""Users"" WHERE ""Id"" NOT IN ( SELECT ""Id"" FROM interoperability.""Users"")");

            // This adds one row per businessview user, with a fresh key from uuid_generate_v4
            // (PostgreSQL uuid-ossp). Every User_Id is valid because the insert above added any
            // users that were missing.
            Sql(@"INSERT INTO businessview.""UserDetails""(
                    ""Id"", ""UserLanguage"", ""UserSettings"", ""User_Id"")
                SELECT uuid_generate_v4(), ""UserLanguage"", ""UserSettings"", ""Id""
                    FROM businessview.""Users"" ");

            // The insert above already filled these fields for new rows, so this update matters
            // for users that existed in interoperability beforehand. The true argument runs the
            // statement outside the migration transaction.
            Sql(@"UPDATE interoperability.""Users"" uo 
                SET 
                ""IdSupervisor"" = ub.""IdUserSupervisor"", 
                ""JobTitle"" = ub.""JobTitle"",
                ""PhoneNumber"" = ub.""PhoneNumber"", 
                ""MobilePhone"" = ub.""MobilePhone"", 
                ""AccessDeniedToOthersUsers""= ub.""AccessDeniedToOthersUsers""
                FROM  businessview.""Users"" ub WHERE  uo.""Id"" = ub.""Id"" ", true);

            // This runs before the group insert, so it only changes groups that interoperability
            // already had; new groups get the same values from the insert. Like the user update,
            // it runs outside the transaction.
            Sql(@"UPDATE interoperability.""UserGroups"" ugo 
                SET
                ""HasSupervisorAccessToProductivity"" = ugb.""HasSupervisorAccessToProductivity"",
                ""IdSupervisor"" = ugb.""IdSupervisor""
                FROM   businessview.""UserGroups"" ugb WHERE ugo.""Id"" = ugb.""Id""", true);

            // Copies only groups whose Id is absent from interoperability, so existing groups are
            // not touched again here.
            Sql(@"INSERT INTO interoperability.""UserGroups""(
                    ""Id"", ""Name"", ""Description"", ""IsImportedFromActiveDirectory"",
                    ""Deleted"", ""IdSupervisor"", ""HasSupervisorAccessToProductivity"")
                SELECT ""Id"", ""Name"", ""Description"", ""IsImportedFromActiveDirectory"",
                    ""Deleted"", ""IdSupervisor"", ""HasSupervisorAccessToProductivity""
                    FROM businessview.""UserGroups"" WHERE ""Id"" NOT IN(SELECT ""Id"" FROM  interoperability.""UserGroups"")" );

            // EXCEPT works on sets, so it removes duplicate pairs within businessview as well as
            // pairs already present. It runs after the group copy, so both group ids already exist
            // in interoperability.
            Sql(@"INSERT INTO interoperability.""UserGroupUserGroups""(
                ""UserGroup_Id"", ""UserGroup_Id1"")
                SELECT ""UserGroup_Id"", ""UserGroup_Id1""
                  FROM businessview.""UserGroupUserGroups"" EXCEPT 
                SELECT ""UserGroup_Id"", ""UserGroup_Id1""
                  FROM interoperability.""UserGroupUserGroups"" " );

       
            // EXCEPT drops pairs already present in interoperability, so existing merges are not
            // duplicated.
            Sql(@"INSERT INTO interoperability.""UserUserMerged""(""User_Id"", ""UserMerged_Id"")
                SELECT ""User_Id"", ""UserMerged_Id"" FROM businessview.""UserUserMerged"" EXCEPT 
                SELECT ""User_Id"", ""UserMerged_Id"" FROM interoperability.""UserUserMerged"";  ");

            // Each drop-and-add pair keeps the constraint name but switches the referenced table.
            // Re-adding it validates every GroupId against interoperability.UserGroups, which the
            // group copy above has filled.
            Sql(@"ALTER TABLE businessview.""ActivityExceptions"" DROP CONSTRAINT ""FK_businessview.ActivityExceptions_businessview.UserGroups_Grou""");
            Sql(@"ALTER TABLE businessview.""ActivityExceptions""
                  ADD CONSTRAINT ""FK_businessview.ActivityExceptions_businessview.UserGroups_Grou"" FOREIGN KEY (""GroupId"")
                      REFERENCES ""interoperability"".""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;");

            // The original name is reused when the constraint is re-created below.
            Sql(@"ALTER TABLE businessview.""EmailStamps"" DROP CONSTRAINT ""FK_businessview.EmailStamps_businessview.Users_To_Id"";");

            // With ON DELETE CASCADE, deleting an interoperability user also deletes the email
            // stamps addressed to that user.
            Sql(@"ALTER TABLE businessview.""EmailStamps""
                  ADD CONSTRAINT ""FK_businessview.EmailStamps_businessview.Users_To_Id"" FOREIGN KEY (""To_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");

            Sql(@"ALTER TABLE businessview.""EmailStamps"" DROP CONSTRAINT ""FK_businessview.EmailStamps_businessview.Users_From_Id"";");

            // As with To_Id, deleting the sending user removes that user's email stamps.
            Sql(@"ALTER TABLE businessview.""EmailStamps""
                  ADD CONSTRAINT ""FK_businessview.EmailStamps_businessview.Users_From_Id"" FOREIGN KEY (""From_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");

            Sql(@"ALTER TABLE businessview.""ProductivitySuggestions"" DROP CONSTRAINT ""FK_businessview.ProductivitySuggestions_businessview.Users_Proc"";");

            // With NO ACTION, deleting a user who is still the processing user of a suggestion is
            // rejected.
            Sql(@"ALTER TABLE businessview.""ProductivitySuggestions""
                  ADD CONSTRAINT ""FK_businessview.ProductivitySuggestions_businessview.Users_Proc"" FOREIGN KEY (""ProcessingUser_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");


            Sql(@"ALTER TABLE businessview.""ProductivitySuggestions"" DROP CONSTRAINT ""FK_businessview.ProductivitySuggestions_businessview.Users_Requ"";");

            // Users who requested suggestions are protected the same way, so deleting them is
            // refused while suggestions remain.
            Sql(@"ALTER TABLE businessview.""ProductivitySuggestions""
                  ADD CONSTRAINT ""FK_businessview.ProductivitySuggestions_businessview.Users_Requ"" FOREIGN KEY (""Requester_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");


            Sql(@"ALTER TABLE businessview.""UserProductivityAlerts"" DROP CONSTRAINT ""FK_businessview.UserProductivityAlerts_businessview.Users_User_"";");

            // Deleting a user who still has productivity alerts is refused.
            Sql(@"ALTER TABLE businessview.""UserProductivityAlerts""
              ADD CONSTRAINT ""FK_businessview.UserProductivityAlerts_businessview.Users_User_"" FOREIGN KEY (""User_Id"")
                  REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE NO ACTION;");


            // IF EXISTS turns each drop into a no-op when the object is absent, so these
            // statements do not fail on databases that lack them.
            Sql(@"DROP VIEW IF EXISTS businessview.""UserAllGroups"";");
            Sql(@"DROP VIEW IF EXISTS businessview.""UserAllSubordinates"";");
            // The link tables go before helpdesk UserGroups and Users, because DROP TABLE without
            // CASCADE fails while another table's foreign key still references the target.
            Sql(@"DROP TABLE IF EXISTS helpdesk.""UserGroupUserGroups"";");
            Sql(@"DROP TABLE IF EXISTS helpdesk.""UserUserGroups"";");
            Sql(@"DROP TABLE IF EXISTS helpdesk.""UserGroups"";");
            Sql(@"DROP TABLE IF EXISTS helpdesk.""Users"";");
        }
        
        /// <summary>
        /// Restores the older shape: user settings and language become columns on Users again,
        /// UserDetails is removed, columns get their former names and the tables return to
        /// businessview.
        /// </summary>
        public override void Down()
        {
            AddColumn("interoperability.Users", "UserSettings", c => c.String());
            AddColumn("interoperability.Users", "UserLanguage", c => c.String());
            // The foreign key and the index are removed before the table, the reverse of the order
            // in which Up created them.
            DropForeignKey("businessview.UserDetails", "User_Id", "interoperability.Users");
            DropIndex("businessview.UserDetails", new[] { "User_Id" });
            DropTable("businessview.UserDetails");
            RenameColumn("interoperability.Users", "IdSupervisor", "IdUserSupervisor");
            RenameColumn("interoperability.Users", "UserRoleBv", "UserRole");
            // MoveTable only changes a table's schema, so rows are kept. Users and UserGroups move
            // last, after the tables that link to them.
            MoveTable(name: "interoperability.UserUserGroups", newSchema: "businessview");
            MoveTable(name: "interoperability.UserGroupUserGroups", newSchema: "businessview");
            MoveTable(name: "interoperability.UserUserMerged", newSchema: "businessview");
            MoveTable(name: "interoperability.UserAllSubordinates", newSchema: "businessview");
            MoveTable(name: "interoperability.UserAllGroups", newSchema: "businessview");
            MoveTable(name: "interoperability.Users", newSchema: "businessview");
            MoveTable(name: "interoperability.UserGroups", newSchema: "businessview");
        }
    }
}
