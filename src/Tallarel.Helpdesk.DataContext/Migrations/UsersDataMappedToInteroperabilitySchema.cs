/*
 * Moves the users, user groups, departments and devices from the helpdesk schema into the
 * interoperability schema, as an Entity Framework 6 migration run against PostgreSQL. Up first
 * creates helpdesk.UserDetails and copies every row into the interoperability tables, keeping each
 * Id and moving the per-user settings into UserDetails. It then drops each listed helpdesk foreign
 * key that pointed at the old tables and adds one on the same column pointing at the copy, and
 * finally drops the old view and tables. The steps must run in this order: rows have to exist
 * before a key that references them is checked, and a table can only be dropped once no key refers
 * to it. Down moves the tables back to helpdesk and restores the column shapes, but it does not
 * move the data held in UserDetails back.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UsersDataMappedToInteroperabilitySchema : DbMigration
    {
        /// <summary>
        /// Up runs one ordered list of operations. EF turns CreateTable into DDL and passes each
        /// Sql string to the database as written. That SQL must therefore be valid PostgreSQL, with
        /// mixed-case names in double quotes, which the verbatim strings write as doubled quotes.
        /// Any statement that raises an error, such as a DROP CONSTRAINT whose name is not present,
        /// stops the migration at that point.
        /// </summary>
        public override void Up()
        {
            // UserDetails is created before any data is copied because the copy below fills it.
            // Its User_Id column is required and keyed to interoperability.Users, so that table
            // must already exist when this migration runs, and a detail row can only be inserted
            // once its user has been copied. Down names the User_Id index explicitly and drops it
            // before dropping the table.
            CreateTable(
                "helpdesk.UserDetails",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        CustomSettings = c.String(),
                        FilterSettings = c.String(),
                        User_Id = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("interoperability.Users", t => t.User_Id)
                .Index(t => t.User_Id);

            // Copies every helpdesk user with the same Id, so each helpdesk column that stores a
            // user Id still finds a matching row once its key is retargeted below. UserRole lands
            // in UserRoleHd, and columns with no helpdesk counterpart get fixed values. For
            // example, a helpdesk user with Id X and UserRole 2 becomes an interoperability user
            // with Id X, UserRoleHd 2, UserRoleBv 0, HasAccessToSmartTime false, ActivationToken
            // and IdSupervisor null, empty-string JobTitle, PhoneNumber and MobilePhone, and
            // AccessDeniedToOthersUsers true.
            Sql(@"INSERT INTO interoperability.""Users""(
                    ""Id"", ""UserName"", ""Email"", ""FullName"", ""UserRoleHd"", ""UserRoleBv"", 
                    ""HasAccessToSmartTime"", ""Enabled"", ""Activated"", ""ActivationToken"", 
                    ""IsImportedFromActiveDirectory"", ""IdSupervisor"", ""JobTitle"", 
                    ""PhoneNumber"", ""MobilePhone"", ""AccessDeniedToOthersUsers"", ""ChatPermission"", 
                    ""Deleted"", ""Merged"")
                SELECT ""Id"", ""UserName"", ""Email"", ""FullName"", ""UserRole"",0,false, ""Enabled"", 
                    ""Activated"", null, ""IsImportedFromActiveDirectory"",null,'','','',true,
                    ""ChatPermission"",""Deleted"", ""Merged""
                    FROM helpdesk.""Users"" ;");

            // CustomSettings and FilterSettings do not go into interoperability.Users; Down has to
            // add those columns back there. Instead, each helpdesk user gets exactly one
            // UserDetails row holding them, with a fresh random Id from uuid_generate_v4 and
            // User_Id set to the user's Id, so three helpdesk users give three detail rows. This
            // insert must follow the user copy because the User_Id key from CreateTable is checked
            // on insert. It also needs uuid_generate_v4, which PostgreSQL supplies through the
            // uuid-ossp extension.
            Sql(@"INSERT INTO helpdesk.""UserDetails""( ""Id"", ""CustomSettings"", ""FilterSettings"",""User_Id"")
                SELECT uuid_generate_v4(),""CustomSettings"",""FilterSettings"",""Id""    
                FROM helpdesk.""Users"" ");

            // Groups keep their Id as users do, and every copied group starts with IdSupervisor
            // null and HasSupervisorAccessToProductivity false. Groups go before the two link
            // tables below, whose rows carry group Ids.
            Sql(@"INSERT INTO interoperability.""UserGroups""(
                ""Id"", ""Name"", ""Description"", ""IsImportedFromActiveDirectory"", 
                ""Deleted"", ""IdSupervisor"", ""HasSupervisorAccessToProductivity"") 
            SELECT ""Id"", ""Name"", ""Description"", ""IsImportedFromActiveDirectory"", 
                   ""Deleted"", null, false
              FROM helpdesk.""UserGroups"";");

            // Copies the group-to-group pairs column for column. Each row joins two group Ids, and
            // the group copy above kept those Ids unchanged.
            Sql(@"INSERT INTO interoperability.""UserGroupUserGroups""(
                    ""UserGroup_Id"", ""UserGroup_Id1"")
                SELECT ""UserGroup_Id"", ""UserGroup_Id1""
                  FROM helpdesk.""UserGroupUserGroups"";");

            // User-to-group memberships refer to both users and groups, so they are copied only
            // after both have been copied.
            Sql(@"INSERT INTO interoperability.""UserUserGroups""(
                    ""User_Id"", ""UserGroup_Id"")
                SELECT ""User_Id"", ""UserGroup_Id""
                  FROM helpdesk.""UserUserGroups"";");

            // Departments are copied before Devices because each device row carries a
            // Department_Id.
            Sql(@"INSERT INTO interoperability.""Departments""(
                    ""Id"", ""Name"", ""Deleted"")
                SELECT ""Id"", ""Name"", ""Deleted""
                  FROM helpdesk.""Departments"";");

            // Devices keep Id, AgentId and Department_Id unchanged, so a device's department
            // reference matches the department copied just above.
            Sql(@"INSERT INTO interoperability.""Devices""(
                  ""Id"", ""Name"", ""IsVncEnabled"", ""AgentId"", ""Deleted"", ""Department_Id"")
                  SELECT ""Id"", ""Name"", ""IsVncEnabled"", ""AgentId"", ""Deleted"", ""Department_Id""
                  FROM helpdesk.""Devices"";");

            // From here, the helpdesk foreign keys that pointed at the old Users, UserGroups,
            // Devices or Departments tables are replaced in pairs: drop the key by its exact
            // stored name, then add a key on the same helpdesk column that references the
            // interoperability table. The drop has no IF EXISTS, so a name that is not present
            // makes PostgreSQL raise an error. The old key has to go because it still references a
            // helpdesk table that is dropped at the end.
            Sql(@"ALTER TABLE helpdesk.""TicketAssignments"" DROP CONSTRAINT ""FK_helpdesk.TicketAssignments_helpdesk.Users_User_Id""");
            // Adding a key makes PostgreSQL check every existing TicketAssignments row, and a
            // User_Id with no matching interoperability user would make the statement fail;
            // copying users with their Ids first avoids this. NO ACTION on delete means deleting a
            // user who still has assignments is refused, not cascaded. MATCH SIMPLE lets rows
            // whose User_Id is null pass the check.
            Sql(@"ALTER TABLE helpdesk.""TicketAssignments""
                        ADD CONSTRAINT ""FK_interoperability.TicketAssignments_interoperability.Users_User_Id"" FOREIGN KEY (""User_Id"")
                            REFERENCES  ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                            ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""UserCustomFilterings"" DROP CONSTRAINT ""FK_helpdesk.UserCustomFilterings_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""UserCustomFilterings""
                      ADD CONSTRAINT ""FK_helpdesk.UserCustomFilterings_interoperability.Users_User_Id"" FOREIGN KEY (""Id"")
                          REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                          ON UPDATE NO ACTION ON DELETE CASCADE;");
            Sql(@"ALTER TABLE helpdesk.""TicketAssignmentsViewCondition"" DROP CONSTRAINT ""FK_helpdesk.TicketAssignmentsViewCondition_helpdesk.Users_Users""");
            // The referencing column is literally named Users.Id, so it must stay in double
            // quotes; without them PostgreSQL would read it as column Id of a table Users. The key
            // cascades, so deleting a user removes the rows that name them here.
            Sql(@"ALTER TABLE helpdesk.""TicketAssignmentsViewCondition""
                      ADD CONSTRAINT ""FK_interoperability.TicketAssignmentsViewCondition_interoperability.Users_Users"" FOREIGN KEY (""Users.Id"")
                          REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                          ON UPDATE NO ACTION ON DELETE CASCADE;");
            Sql(@"ALTER TABLE helpdesk.""Filters"" DROP CONSTRAINT ""FK_helpdesk.Filters_helpdesk.Users_User_Id""");
            // Filters gets two user keys, on Initiator_Id here and on Assignee_Id further down.
            // Both cascade, so deleting a user deletes the filters that name them in either
            // column.
            Sql(@"ALTER TABLE helpdesk.""Filters""
                      ADD CONSTRAINT ""FK_interoperability.Filters_helpdesk.Users_User_Id"" FOREIGN KEY (""Initiator_Id"")
                          REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                          ON UPDATE NO ACTION ON DELETE CASCADE;");
            // Visibility settings use NO ACTION, so a user who still has a settings row cannot be
            // deleted.
            Sql(@"ALTER TABLE helpdesk.""TicketVisibilitySettings"" DROP CONSTRAINT ""FK_helpdesk.TicketVisibilitySettings_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""TicketVisibilitySettings""
                      ADD CONSTRAINT ""FK_interoperability.TicketVisibilitySettings_helpdesk.Users_User_Id"" FOREIGN KEY (""User_Id"")
                          REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                          ON UPDATE NO ACTION ON DELETE NO ACTION;");
            // Tickets reference users through three columns, Assignee_Id, CreatorUser_Id and
            // Requester_Id, each replaced in its own pair. All three use NO ACTION, so a user who
            // appears in any of them on any ticket cannot be deleted. The constraint names still
            // say helpdesk.Users although they now reference interoperability.Users, so a name
            // does not tell which schema its key points at. Any later DROP CONSTRAINT must use
            // these names exactly as written.
            Sql(@"ALTER TABLE helpdesk.""Tickets"" DROP CONSTRAINT ""FK_helpdesk.Tickets_helpdesk.Users_Assignee_Id""");
            Sql(@"ALTER TABLE helpdesk.""Tickets""
                  ADD CONSTRAINT ""FK_helpdesk.Tickets_helpdesk.Users_Assignee_Id"" FOREIGN KEY (""Assignee_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""Tickets"" DROP CONSTRAINT ""FK_helpdesk.Tickets_helpdesk.Users_CreatorUser_Id""");
            Sql(@"ALTER TABLE helpdesk.""Tickets""
                  ADD CONSTRAINT ""FK_helpdesk.Tickets_helpdesk.Users_CreatorUser_Id"" FOREIGN KEY (""CreatorUser_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Tickets"" DROP CONSTRAINT ""FK_helpdesk.Tickets_helpdesk.Users_Requester_Id""");
            Sql(@"ALTER TABLE helpdesk.""Tickets""
                  ADD CONSTRAINT ""FK_helpdesk.Tickets_helpdesk.Users_Requester_Id"" FOREIGN KEY (""Requester_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""Filters"" DROP CONSTRAINT ""FK_helpdesk.Filters_helpdesk.Users_Assignee_Id""");
            Sql(@"ALTER TABLE helpdesk.""Filters""
                  ADD CONSTRAINT ""FK_helpdesk.Filters_helpdesk.Users_Assignee_Id"" FOREIGN KEY (""Assignee_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;");
            // TicketEvents has six user keys, each retargeted in its own pair below: new and old
            // assignee, new and old requester, User_Id and Watcher_Id. Every one uses NO ACTION,
            // so a user named in any past ticket event blocks that user's deletion.
            Sql(@"ALTER TABLE helpdesk.""TicketEvents"" DROP CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_NewAssignee_Id""");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents""
                  ADD CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_NewAssignee_Id"" FOREIGN KEY (""NewAssignee_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents"" DROP CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_NewRequester_Id""");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents""
                  ADD CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_NewRequester_Id"" FOREIGN KEY (""NewRequester_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents"" DROP CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_OldAssignee_Id""");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents""
                  ADD CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_OldAssignee_Id"" FOREIGN KEY (""OldAssignee_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents"" DROP CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_OldRequester_Id""");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents""
                  ADD CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_OldRequester_Id"" FOREIGN KEY (""OldRequester_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents"" DROP CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_UserId""");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents""
                  ADD CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_UserId"" FOREIGN KEY (""User_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents"" DROP CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_Watcher_Id""");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents""
                  ADD CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Users_Watcher_Id"" FOREIGN KEY (""Watcher_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;	 ");
            // Watcher rows cascade. If user X watches two tickets and appears in no NO ACTION
            // column, deleting X also deletes those two TicketWatchers rows. If X is also some
            // event's Watcher_Id, the whole delete is refused.
            Sql(@"ALTER TABLE helpdesk.""TicketWatchers"" DROP CONSTRAINT ""FK_helpdesk.TicketWatchers_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""TicketWatchers""
                  ADD CONSTRAINT ""FK_helpdesk.TicketWatchers_helpdesk.Users_User_Id"" FOREIGN KEY (""User_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;");
            // Articles keep NO ACTION on LastUpdateUser_Id, so an article's last editor cannot be
            // deleted while the article points at them.
            Sql(@"ALTER TABLE helpdesk.""Articles"" DROP CONSTRAINT ""FK_helpdesk.Articles_helpdesk.Users_LastUpdateUser_Id""");

            Sql(@"ALTER TABLE helpdesk.""Articles""           
                 ADD CONSTRAINT ""FK_helpdesk.Articles_helpdesk.Users_LastUpdateUser_Id"" FOREIGN KEY(""LastUpdateUser_Id"")           
                     REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE           
                     ON UPDATE NO ACTION ON DELETE NO ACTION; ");
            // FavoriteContacts references users from both sides, FavoriteUser_Id and User_Id, and
            // both keys cascade. Deleting a user removes the contacts they saved and the entries
            // in which others saved them.
            Sql(@"ALTER TABLE helpdesk.""FavoriteContacts"" DROP CONSTRAINT ""FK_helpdesk.FavoriteContacts_helpdesk.Users_FavoriteUser_Id""");
            Sql(@"ALTER TABLE helpdesk.""FavoriteContacts""           
                  ADD CONSTRAINT ""FK_helpdesk.FavoriteContacts_helpdesk.Users_FavoriteUser_Id"" FOREIGN KEY(""FavoriteUser_Id"")            
                      REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                      ON UPDATE NO ACTION ON DELETE CASCADE;");
            Sql(@"ALTER TABLE helpdesk.""FavoriteContacts"" DROP CONSTRAINT ""FK_helpdesk.FavoriteContacts_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""FavoriteContacts""            
                  ADD CONSTRAINT ""FK_helpdesk.FavoriteContacts_helpdesk.Users_User_Id"" FOREIGN KEY(""User_Id"")            
                      REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                      ON UPDATE NO ACTION ON DELETE CASCADE; ");
            // The absent user and the replacement user both use NO ACTION, so neither can be
            // deleted while an absence names them.
            Sql(@"ALTER TABLE helpdesk.""Absences"" DROP CONSTRAINT ""FK_helpdesk.Absences_helpdesk.Users_AbsentUser_Id""");
            Sql(@"ALTER TABLE helpdesk.""Absences""
                  ADD CONSTRAINT ""FK_helpdesk.Absences_helpdesk.Users_AbsentUser_Id"" FOREIGN KEY (""AbsentUser_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""Absences"" DROP CONSTRAINT ""FK_helpdesk.Absences_helpdesk.Users_ReplacementUser_Id""");
            Sql(@"ALTER TABLE helpdesk.""Absences""
                  ADD CONSTRAINT ""FK_helpdesk.Absences_helpdesk.Users_ReplacementUser_Id"" FOREIGN KEY (""ReplacementUser_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");
            // The receiver and sender keys both cascade, so deleting a user deletes every private
            // message they sent or received.
            Sql(@"ALTER TABLE helpdesk.""PrivateMessages"" DROP CONSTRAINT ""FK_helpdesk.PrivateMessages_helpdesk.Users_Receiver_Id""");
            Sql(@"ALTER TABLE helpdesk.""PrivateMessages""
                  ADD CONSTRAINT ""FK_helpdesk.PrivateMessages_helpdesk.Users_Receiver_Id"" FOREIGN KEY (""Receiver_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""PrivateMessages"" DROP CONSTRAINT ""FK_helpdesk.PrivateMessages_helpdesk.Users_Sender_Id""");
            Sql(@"ALTER TABLE helpdesk.""PrivateMessages""
                  ADD CONSTRAINT ""FK_helpdesk.PrivateMessages_helpdesk.Users_Sender_Id"" FOREIGN KEY (""Sender_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            // Email stamps cascade on both From_Id and To_Id, the same way private messages do.
            Sql(@"ALTER TABLE helpdesk.""EmailStamps"" DROP CONSTRAINT ""FK_helpdesk.EmailStamps_helpdesk.Users_From_Id""");
            Sql(@"ALTER TABLE helpdesk.""EmailStamps""
                  ADD CONSTRAINT ""FK_helpdesk.EmailStamps_helpdesk.Users_From_Id"" FOREIGN KEY (""From_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""EmailStamps"" DROP CONSTRAINT ""FK_helpdesk.EmailStamps_helpdesk.Users_To_Id""");
            Sql(@"ALTER TABLE helpdesk.""EmailStamps""
                  ADD CONSTRAINT ""FK_helpdesk.EmailStamps_helpdesk.Users_To_Id"" FOREIGN KEY (""To_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            // RoomEvents has four user keys, all cascading. Deleting a user removes each room
            // event in which they are the new manager, the sender, the added user or the user who
            // left.
            Sql(@"ALTER TABLE helpdesk.""RoomEvents"" DROP CONSTRAINT ""FK_helpdesk.RoomEvents_helpdesk.Users_NewManager_Id""");
            Sql(@"ALTER TABLE helpdesk.""RoomEvents""
                  ADD CONSTRAINT ""FK_helpdesk.RoomEvents_helpdesk.Users_NewManager_Id"" FOREIGN KEY (""NewManager_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""RoomEvents"" DROP CONSTRAINT ""FK_helpdesk.RoomEvents_helpdesk.Users_Sender_Id""");
            Sql(@"ALTER TABLE helpdesk.""RoomEvents""
                  ADD CONSTRAINT ""FK_helpdesk.RoomEvents_helpdesk.Users_Sender_Id"" FOREIGN KEY (""Sender_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""RoomEvents"" DROP CONSTRAINT ""FK_helpdesk.RoomEvents_helpdesk.Users_UserAdded_Id""");
            Sql(@"ALTER TABLE helpdesk.""RoomEvents""
                  ADD CONSTRAINT ""FK_helpdesk.RoomEvents_helpdesk.Users_UserAdded_Id"" FOREIGN KEY (""UserAdded_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""RoomEvents"" DROP CONSTRAINT ""FK_helpdesk.RoomEvents_helpdesk.Users_UserLeft_Id""");
            Sql(@"ALTER TABLE helpdesk.""RoomEvents""
                  ADD CONSTRAINT ""FK_helpdesk.RoomEvents_helpdesk.Users_UserLeft_Id"" FOREIGN KEY (""UserLeft_Id"")
                      REFERENCES ""interoperability"".""Users"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            // Rooms cascade on Manager_Id, so deleting a room's manager deletes the room.
            Sql(@"ALTER TABLE helpdesk.""Rooms"" DROP CONSTRAINT ""FK_helpdesk.Rooms_helpdesk.Users_Manager_Id""");
            Sql(@"ALTER TABLE helpdesk.""Rooms""
                  ADD CONSTRAINT ""FK_helpdesk.Rooms_helpdesk.Users_Manager_Id"" FOREIGN KEY(""Manager_Id"")
                      REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""RoomUsers"" DROP CONSTRAINT ""FK_helpdesk.RoomUsers_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""RoomUsers""            
                  ADD CONSTRAINT ""FK_helpdesk.RoomUsers_helpdesk.Users_User_Id"" FOREIGN KEY(""User_Id"")            
                      REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""MessageEventUsers"" DROP CONSTRAINT ""FK_helpdesk.MessageEventUsers_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""MessageEventUsers""            
              ADD CONSTRAINT ""FK_helpdesk.MessageEventUsers_helpdesk.Users_User_Id"" FOREIGN KEY(""User_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            // ConversationStatus references users as both Interlocutor_Id and User_Id, and both
            // cascade, so either side's deletion removes the status row.
            Sql(@"ALTER TABLE helpdesk.""ConversationStatus"" DROP CONSTRAINT ""FK_helpdesk.ConversationStatus_helpdesk.Users_Interlocutor_Id""");
            Sql(@"ALTER TABLE helpdesk.""ConversationStatus""            
              ADD CONSTRAINT ""FK_helpdesk.ConversationStatus_helpdesk.Users_Interlocutor_Id"" FOREIGN KEY(""Interlocutor_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""ConversationStatus"" DROP CONSTRAINT ""FK_helpdesk.ConversationStatus_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""ConversationStatus""           
             ADD CONSTRAINT ""FK_helpdesk.ConversationStatus_helpdesk.Users_User_Id"" FOREIGN KEY(""User_Id"")           
                 REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE           
                 ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""AddTicketWatcherActionUsers"" DROP CONSTRAINT ""FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""AddTicketWatcherActionUsers""            
              ADD CONSTRAINT ""FK_helpdesk.AddTicketWatcherActionUsers_helpdesk.Users_User_Id"" FOREIGN KEY(""User_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            // The four AutomationConditions keys on group-argument columns keep their short names
            // and now point at interoperability.UserGroups. With NO ACTION, a group still used as
            // a condition argument cannot be deleted.
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_AssigneeGroupChangedCondition_Argument_Id""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""            
              ADD CONSTRAINT ""FK_AssigneeGroupChangedCondition_Argument_Id"" FOREIGN KEY(""AssigneeGroupChangedCondition_Argument_Id"")            
                  REFERENCES ""interoperability"".""UserGroups""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_AssigneeGroupCondition_Argument_Id""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""            
              ADD CONSTRAINT ""FK_AssigneeGroupCondition_Argument_Id"" FOREIGN KEY(""AssigneeGroupCondition_Argument_Id"")            
                  REFERENCES ""interoperability"".""UserGroups""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_RequesterGroupChangedCondition_Argument_Id""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""            
              ADD CONSTRAINT ""FK_RequesterGroupChangedCondition_Argument_Id"" FOREIGN KEY(""RequesterGroupChangedCondition_Argument_Id"")            
                  REFERENCES ""interoperability"".""UserGroups""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_RequesterGroupCondition_Argument_Id""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""            
              ADD CONSTRAINT ""FK_RequesterGroupCondition_Argument_Id"" FOREIGN KEY(""RequesterGroupCondition_Argument_Id"")            
                  REFERENCES ""interoperability"".""UserGroups""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeChanged""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""            
              ADD CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeChanged"" FOREIGN KEY(""AssigneeChangedCondition_Argument_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            // PostgreSQL stores at most 63 bytes of an identifier, which is why several names here
            // stop mid-word, such as the one ending in AssigneeConditi. The DROP and ADD quote the
            // stored, cut-off form.
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeConditi""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""            
              ADD CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Users_AssigneeConditi"" FOREIGN KEY(""AssigneeCondition_Argument_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterChange""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""
            
              ADD CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterChange"" FOREIGN KEY(""RequesterChangedCondition_Argument_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterCondit""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""            
              ADD CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Users_RequesterCondit"" FOREIGN KEY(""RequesterCondition_Argument_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            // Room conversation status users cascade on User_Id like the other room tables.
            Sql(@"ALTER TABLE helpdesk.""RoomConversationStatusUsers"" DROP CONSTRAINT ""FK_helpdesk.RoomConversationStatusUsers_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""RoomConversationStatusUsers""            
              ADD CONSTRAINT ""FK_helpdesk.RoomConversationStatusUsers_helpdesk.Users_User_Id"" FOREIGN KEY(""User_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""TicketLinks"" DROP CONSTRAINT ""FK_helpdesk.TicketLinks_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""TicketLinks""
                  ADD CONSTRAINT ""FK_helpdesk.TicketLinks_helpdesk.Users_User_Id"" FOREIGN KEY(""User_Id"")
                      REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            // Metric conditions store user Ids in a column named Users.Id. Deleting a user
            // cascades to the condition rows that name them.
            Sql(@"ALTER TABLE helpdesk.""AssigneeMetricCondition"" DROP CONSTRAINT ""FK_helpdesk.AssigneeMetricCondition_helpdesk.Users_Users.Id""");
            Sql(@"ALTER TABLE helpdesk.""AssigneeMetricCondition""            
              ADD CONSTRAINT ""FK_helpdesk.AssigneeMetricCondition_helpdesk.Users_Users.Id"" FOREIGN KEY(""Users.Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""RequestorMetricCondition"" DROP CONSTRAINT ""FK_helpdesk.RequestorMetricCondition_helpdesk.Users_Users.Id""");
            Sql(@"ALTER TABLE helpdesk.""RequestorMetricCondition""            
              ADD CONSTRAINT ""FK_helpdesk.RequestorMetricCondition_helpdesk.Users_Users.Id"" FOREIGN KEY(""Users.Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            // TicketMetricEventOrigins has two user keys and two group keys with short names such
            // as UserAdded_FK, and all four use NO ACTION.
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins"" DROP CONSTRAINT ""UserAdded_FK""");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins""
                ADD CONSTRAINT ""UserAdded_FK"" FOREIGN KEY(""UserAdded_Id"")
                    REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins"" DROP CONSTRAINT ""UserRemoved_FK""");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins""            
              ADD CONSTRAINT ""UserRemoved_FK"" FOREIGN KEY(""UserRemoved_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            // The group keys on ToUserGroup_Id and FromUserGroup_Id are dropped and added here
            // against interoperability.UserGroups, and again further down with the same
            // definition. The later DROP finds them because these ADD statements reuse the same
            // names.
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins"" DROP CONSTRAINT ""UserGroupAdded_FK""");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins""            
              ADD CONSTRAINT ""UserGroupAdded_FK"" FOREIGN KEY(""ToUserGroup_Id"")            
                  REFERENCES ""interoperability"".""UserGroups""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins"" DROP CONSTRAINT ""UserGroupRemoved_FK""");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins""            
              ADD CONSTRAINT ""UserGroupRemoved_FK"" FOREIGN KEY(""FromUserGroup_Id"")            
                  REFERENCES ""interoperability"".""UserGroups""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            // The requester view condition also keys its Users.Id column and cascades on user
            // deletion.
            Sql(@"ALTER TABLE helpdesk.""TicketRequesterViewCondition"" DROP CONSTRAINT ""FK_helpdesk.TicketRequesterViewCondition_helpdesk.Users_Users.I""");
            Sql(@"ALTER TABLE helpdesk.""TicketRequesterViewCondition""            
              ADD CONSTRAINT ""FK_helpdesk.TicketRequesterViewCondition_helpdesk.Users_Users.I"" FOREIGN KEY(""Users.Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            // Global user views cascade, so a deleted user's views go with them.
            Sql(@"ALTER TABLE helpdesk.""GlobalUserViews"" DROP CONSTRAINT ""FK_helpdesk.GlobalUserViews_helpdesk.Users_User_Id""");
            Sql(@"ALTER TABLE helpdesk.""GlobalUserViews""            
              ADD CONSTRAINT ""FK_helpdesk.GlobalUserViews_helpdesk.Users_User_Id"" FOREIGN KEY(""User_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            // A form's creator uses NO ACTION, so the creator cannot be deleted while the form
            // names them.
            Sql(@"ALTER TABLE helpdesk.""CustomFieldForms"" DROP CONSTRAINT ""FK_helpdesk.CustomFieldForms_helpdesk.Users_Creator_Id""");
            Sql(@"ALTER TABLE helpdesk.""CustomFieldForms""            
              ADD CONSTRAINT ""FK_helpdesk.CustomFieldForms_helpdesk.Users_Creator_Id"" FOREIGN KEY(""Creator_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            // Fourteen Notifications user keys are retargeted below, and all of them except
            // RecipientId use NO ACTION. PostgreSQL accepts a trailing semicolon inside a single
            // Sql string, as in this DROP.
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_AbsentUser_Id"";");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_AbsentUser_Id"" FOREIGN KEY(""AbsentUser_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_Assignee_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_Assignee_Id"" FOREIGN KEY(""Assignee_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_CommentAuthor_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_CommentAuthor_Id"" FOREIGN KEY(""CommentAuthor_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_Creator_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_Creator_Id"" FOREIGN KEY(""Creator_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_DisabledOrNotActivated""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_DisabledOrNotActivated"" FOREIGN KEY(""DisabledOrNotActivatedUser_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_NewAssignee_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_NewAssignee_Id"" FOREIGN KEY(""NewAssignee_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_NewRequester_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_NewRequester_Id"" FOREIGN KEY(""NewRequester_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OldAssignee_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OldAssignee_Id"" FOREIGN KEY(""OldAssignee_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OldRequester_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OldRequester_Id"" FOREIGN KEY(""OldRequester_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id"" FOREIGN KEY(""OriginUser_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id1""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id1"" FOREIGN KEY(""OriginUser_Id1"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id2""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_OriginUser_Id2"" FOREIGN KEY(""OriginUser_Id2"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;");
            // RecipientId is the one Notifications key that cascades. Deleting a user deletes the
            // notifications addressed to them, but the delete is still refused if that user
            // appears in a NO ACTION column of any notification.
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_RecipientId""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_RecipientId"" FOREIGN KEY(""RecipientId"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE CASCADE");
            Sql(@"ALTER TABLE helpdesk.""Notifications"" DROP CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_Requester_Id""");
            Sql(@"ALTER TABLE helpdesk.""Notifications""            
              ADD CONSTRAINT ""FK_helpdesk.Notifications_helpdesk.Users_Requester_Id"" FOREIGN KEY(""Requester_Id"")            
                  REFERENCES ""interoperability"".""Users""(""Id"") MATCH SIMPLE            
                  ON UPDATE NO ACTION ON DELETE NO ACTION;");
            // The four AutomationConditions group keys set up earlier in this method are dropped
            // and added again with the same columns, target and NO ACTION rule. Each DROP succeeds
            // because the earlier ADD left a constraint under exactly this name.
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_AssigneeGroupChangedCondition_Argument_Id""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""
              ADD CONSTRAINT ""FK_AssigneeGroupChangedCondition_Argument_Id"" FOREIGN KEY (""AssigneeGroupChangedCondition_Argument_Id"")
                  REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_AssigneeGroupCondition_Argument_Id""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""
                  ADD CONSTRAINT ""FK_AssigneeGroupCondition_Argument_Id"" FOREIGN KEY (""AssigneeGroupCondition_Argument_Id"")
                      REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION; ");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_RequesterGroupChangedCondition_Argument_Id""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""
                  ADD CONSTRAINT ""FK_RequesterGroupChangedCondition_Argument_Id"" FOREIGN KEY (""RequesterGroupChangedCondition_Argument_Id"")
                      REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_RequesterGroupCondition_Argument_Id""");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""
                  ADD CONSTRAINT ""FK_RequesterGroupCondition_Argument_Id"" FOREIGN KEY (""RequesterGroupCondition_Argument_Id"")
                      REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION;");
            // These condition tables hold group Ids in a column literally named UserGroups.Id.
            // Their keys cascade, so deleting a group deletes the condition rows that name it.
            Sql(@"ALTER TABLE helpdesk.""AssigneeGroupsMetricCondition"" DROP CONSTRAINT ""FK_helpdesk.AssigneeGroupsMetricCondition_helpdesk.UserGroups_U""");
            Sql(@"ALTER TABLE helpdesk.""AssigneeGroupsMetricCondition""
                  ADD CONSTRAINT ""FK_helpdesk.AssigneeGroupsMetricCondition_helpdesk.UserGroups_U"" FOREIGN KEY (""UserGroups.Id"")
                      REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;");
            Sql(@"ALTER TABLE helpdesk.""RequestorGroupsMetricCondition"" DROP CONSTRAINT ""FK_helpdesk.RequestorGroupsMetricCondition_helpdesk.UserGroups_""");
            Sql(@"ALTER TABLE helpdesk.""RequestorGroupsMetricCondition""
              ADD CONSTRAINT ""FK_helpdesk.RequestorGroupsMetricCondition_helpdesk.UserGroups_"" FOREIGN KEY (""UserGroups.Id"")
                  REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE CASCADE; ");
            Sql(@"ALTER TABLE helpdesk.""TicketAssigneeGroupViewCondition"" DROP CONSTRAINT ""FK_helpdesk.TicketAssigneeGroupViewCondition_helpdesk.UserGroup""");
            Sql(@"ALTER TABLE helpdesk.""TicketAssigneeGroupViewCondition""
                  ADD CONSTRAINT ""FK_helpdesk.TicketAssigneeGroupViewCondition_helpdesk.UserGroup"" FOREIGN KEY (""UserGroups.Id"")
                      REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE;");
            Sql(@"ALTER TABLE helpdesk.""TicketRequesterGroupViewCondition"" DROP CONSTRAINT ""FK_helpdesk.TicketRequesterGroupViewCondition_helpdesk.UserGrou""");
            Sql(@"ALTER TABLE helpdesk.""TicketRequesterGroupViewCondition""
                  ADD CONSTRAINT ""FK_helpdesk.TicketRequesterGroupViewCondition_helpdesk.UserGrou"" FOREIGN KEY (""UserGroups.Id"")
                      REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE CASCADE");
            // The two group keys on TicketMetricEventOrigins are replaced a second time under the
            // names they were given above.
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins"" DROP CONSTRAINT ""UserGroupAdded_FK""");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins""
                  ADD CONSTRAINT ""UserGroupAdded_FK"" FOREIGN KEY (""ToUserGroup_Id"")
                      REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins"" DROP CONSTRAINT ""UserGroupRemoved_FK""");
            Sql(@"ALTER TABLE helpdesk.""TicketMetricEventOrigins""
                  ADD CONSTRAINT ""UserGroupRemoved_FK"" FOREIGN KEY (""FromUserGroup_Id"")
                      REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                      ON UPDATE NO ACTION ON DELETE NO ACTION; ");
            // The link table's existing constraint name is reused as is. The key itself covers
            // UserGroup_Id and cascades, so deleting a group drops its link rows.
            Sql(@"ALTER TABLE helpdesk.""TicketRequesterGroupVisibilityConditionUserGroups"" DROP CONSTRAINT ""FK_helpdesk.TicketCategoryVisibilityConditionCategories_Ticke_2""");
            Sql(@"ALTER TABLE helpdesk.""TicketRequesterGroupVisibilityConditionUserGroups""
              ADD CONSTRAINT ""FK_helpdesk.TicketCategoryVisibilityConditionCategories_Ticke_2"" FOREIGN KEY (""UserGroup_Id"")
                  REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE CASCADE;");
            // FKUGID likewise keeps its name and cascades from interoperability.UserGroups to the
            // rows of this link table.
            Sql(@"ALTER TABLE helpdesk.""RequesterUserGroupsTicketAssignmentConditionUserGroups"" DROP CONSTRAINT ""FKUGID""");
            Sql(@"ALTER TABLE helpdesk.""RequesterUserGroupsTicketAssignmentConditionUserGroups""
              ADD CONSTRAINT ""FKUGID"" FOREIGN KEY (""UserGroup_Id"")
                  REFERENCES interoperability.""UserGroups"" (""Id"") MATCH SIMPLE
                  ON UPDATE NO ACTION ON DELETE CASCADE;");
            // Device keys follow the same drop-then-add pattern against interoperability.Devices,
            // whose rows were copied with their Ids. Every device key below uses NO ACTION except
            // the view-condition key, so a device still linked from a ticket, a ticket event or an
            // automation cannot be deleted.
            Sql(@"ALTER TABLE helpdesk.""AutomationActions"" DROP CONSTRAINT ""FK_helpdesk.AutomationActions_helpdesk.Devices_RelatedDevice_Id"";");
            Sql(@"ALTER TABLE helpdesk.""AutomationActions""
                ADD CONSTRAINT ""FK_helpdesk.AutomationActions_helpdesk.Devices_RelatedDevice_Id"" FOREIGN KEY(""RelatedDevice_Id"")
                    REFERENCES interoperability.""Devices""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""Tickets"" DROP CONSTRAINT ""FK_helpdesk.Tickets_helpdesk.Devices_RelatedDevice_Id"";");
            Sql(@"ALTER TABLE helpdesk.""Tickets""
                ADD CONSTRAINT ""FK_helpdesk.Tickets_helpdesk.Devices_RelatedDevice_Id"" FOREIGN KEY(""RelatedDevice_Id"")
                    REFERENCES interoperability.""Devices""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents"" DROP CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Devices_NewRelatedDevice_Id"";");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents""
                ADD CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Devices_NewRelatedDevice_Id"" FOREIGN KEY(""NewRelatedDevice_Id"")
                    REFERENCES interoperability.""Devices""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents"" DROP CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Devices_OldRelatedDevice_Id"";");
            Sql(@"ALTER TABLE helpdesk.""TicketEvents""
                ADD CONSTRAINT ""FK_helpdesk.TicketEvents_helpdesk.Devices_OldRelatedDevice_Id"" FOREIGN KEY(""OldRelatedDevice_Id"")
                    REFERENCES interoperability.""Devices""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_RelatedDeviceChangedCondition_Argument_Id"";");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""
                ADD CONSTRAINT ""FK_RelatedDeviceChangedCondition_Argument_Id"" FOREIGN KEY(""RelatedDeviceChangedCondition_Argument_Id"")
                    REFERENCES interoperability.""Devices""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_RelatedDeviceCondition_Argument_Id"";");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""
                ADD CONSTRAINT ""FK_RelatedDeviceCondition_Argument_Id"" FOREIGN KEY(""RelatedDeviceCondition_Argument_Id"")
                    REFERENCES interoperability.""Devices""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""TicketRelatedDeviceViewCondition"" DROP CONSTRAINT ""FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.Devices_D"";");
            Sql(@"ALTER TABLE helpdesk.""TicketRelatedDeviceViewCondition""
                ADD CONSTRAINT ""FK_helpdesk.TicketRelatedDeviceViewCondition_helpdesk.Devices_D"" FOREIGN KEY(""Devices.Id"")
                    REFERENCES interoperability.""Devices""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE CASCADE;");
            // Two keys reference departments: the automation-condition argument with NO ACTION and
            // the assignment-condition link FKDID with CASCADE. Deleting a department therefore
            // deletes its link rows, but the delete is refused while an automation condition names
            // that department.
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions"" DROP CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Departments_RelatedDe"";");
            Sql(@"ALTER TABLE helpdesk.""AutomationConditions""
                ADD CONSTRAINT ""FK_helpdesk.AutomationConditions_helpdesk.Departments_RelatedDe"" FOREIGN KEY(""RelatedDeviceDepartmentCondition_Argument_Id"")
                    REFERENCES interoperability.""Departments""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE NO ACTION;");
            Sql(@"ALTER TABLE helpdesk.""DepartmentDepartmentTicketAssignmentConditions"" DROP CONSTRAINT ""FKDID"";");
            Sql(@"ALTER TABLE helpdesk.""DepartmentDepartmentTicketAssignmentConditions""
                ADD CONSTRAINT ""FKDID"" FOREIGN KEY(""Department_Id"")
                    REFERENCES interoperability.""Departments""(""Id"") MATCH SIMPLE
                    ON UPDATE NO ACTION ON DELETE CASCADE;");

            // The old tables are dropped only now because DROP TABLE without CASCADE fails while a
            // foreign key from another table still references it, so the retargeting above must
            // have moved every such key. Devices goes before Departments, the table its
            // Department_Id values point into. IF EXISTS turns an already absent table into a
            // no-op.
            Sql(@"DROP TABLE IF EXISTS helpdesk.""Devices"";");
            Sql(@"DROP TABLE IF EXISTS helpdesk.""Departments"";");

            // The view has no IF EXISTS, so it must be present. It is dropped before the tables
            // because PostgreSQL refuses to drop a table that a view still reads from unless
            // CASCADE is given.
            Sql(@"DROP VIEW helpdesk.""UserAllGroups"";");
            // The link tables are dropped before UserGroups and Users, whose rows they pair up,
            // and Users goes last.
            Sql(@"DROP TABLE IF EXISTS helpdesk.""UserGroupUserGroups"";");
            Sql(@"DROP TABLE IF EXISTS helpdesk.""UserUserGroups"";");
            Sql(@"DROP TABLE IF EXISTS helpdesk.""UserGroups"";");
            // From this point, every user Id stored in a retargeted helpdesk column is checked
            // only against interoperability.Users.
            Sql(@"DROP TABLE IF EXISTS helpdesk.""Users"";");
        }
        
        /// <summary>
        /// Down reverses the schema changes but not the data changes. It restores the settings
        /// columns and the old role column name on the user table and moves the tables back to
        /// helpdesk. The UserDetails rows are discarded rather than copied into the restored
        /// columns.
        /// </summary>
        public override void Down()
        {
            // The two settings columns come back as nullable strings. Every user gets null in them
            // because nothing copies values out of UserDetails before that table is dropped.
            AddColumn("interoperability.Users", "FilterSettings", c => c.String());
            AddColumn("interoperability.Users", "CustomSettings", c => c.String());
            // The key and index on UserDetails.User_Id are removed before the table itself,
            // undoing what CreateTable set up in Up.
            DropForeignKey("helpdesk.UserDetails", "User_Id", "interoperability.Users");
            DropIndex("helpdesk.UserDetails", new[] { "User_Id" });
            DropTable("helpdesk.UserDetails");
            // Renames UserRoleHd back to UserRole. UserRoleBv and the other columns that Up filled
            // with fixed values stay on the table.
            RenameColumn(table: "interoperability.Users", name: "UserRoleHd", newName: "UserRole");
            // Each MoveTable changes only a table's schema, so its rows stay as they are. The link
            // tables and Devices move before the tables they refer to.
            MoveTable(name: "interoperability.UserGroupUserGroups", newSchema: "helpdesk");
            MoveTable(name: "interoperability.UserUserGroups", newSchema: "helpdesk");
            MoveTable(name: "interoperability.Devices", newSchema: "helpdesk");
            MoveTable(name: "interoperability.Departments", newSchema: "helpdesk");
            MoveTable(name: "interoperability.UserGroups", newSchema: "helpdesk");
            MoveTable(name: "interoperability.UserAllGroups", newSchema: "helpdesk");
            // Users moves last. After it, the helpdesk schema again holds the user, group, device
            // and department tables, and the interoperability schema no longer does.
            MoveTable(name: "interoperability.Users", newSchema: "helpdesk");
        }
    }
}
