/*
 * Turns the user-to-group listing from a view into a stored table and adds a procedure that brings
 * that table back in line with the view. The old view UserAllGroups is renamed to
 * UserAllGroupsView, a table takes over the name UserAllGroups, and the table is filled from the
 * view. Triggers that called func_trig_userallgroups_refresh are removed together with that
 * function. After that, callers must run proc_userallgroups_refresh to keep the table current. The
 * script runs as one DO block, and each step checks the catalog first, so running it again skips
 * work that is already done.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AllGroups_Refactor : DbMigration
    {
	    /// <summary>
	    /// SELECT INTO leaves flag NULL when the catalog has no matching row, and COALESCE reads
	    /// that as false. The rename and copy run only while UserAllGroupsView is missing. The copy
	    /// uses SELECT *, so the view must return User_Id and then UserGroup_Id in that order. The
	    /// procedure gives GroupId precedence over UserId. For example, a call with (7, 5) syncs
	    /// only group 5: it deletes rows for group 5 that are not in the view, then inserts rows
	    /// for group 5 that the view has and the table lacks. When both arguments are NULL, it
	    /// syncs the whole table. The trailing conditions in each DELETE USING join the t alias
	    /// back to the row being deleted.
	    /// </summary>
	    private const string Prerequisites =
        @"DO $$
        DECLARE flag BOOLEAN;
        BEGIN
	        SELECT true INTO flag FROM pg_views WHERE schemaname = 'interoperability' AND viewname = 'UserAllGroupsView';
	        IF COALESCE(flag, FALSE) = FALSE THEN
			    ALTER VIEW interoperability.""UserAllGroups"" RENAME TO ""UserAllGroupsView"";
                CREATE TABLE IF NOT EXISTS interoperability.""UserAllGroups""
                (
                    ""User_Id"" integer NOT NULL,
                    ""UserGroup_Id"" integer NOT NULL,
                    CONSTRAINT ""PK_interoperability.UserAllGroups"" PRIMARY KEY(""User_Id"", ""UserGroup_Id"")
                );
                CREATE INDEX ""UserAllGroups_IX_User_Id"" ON interoperability.""UserAllGroups"" USING btree
                (""User_Id"" ASC NULLS LAST) TABLESPACE pg_default;
                CREATE INDEX ""UserAllGroups_IX_UserGroup_Id"" ON interoperability.""UserAllGroups"" USING btree
                (""UserGroup_Id"" ASC NULLS LAST) TABLESPACE pg_default;

                DELETE FROM interoperability.""UserAllGroups"";
                INSERT INTO interoperability.""UserAllGroups"" SELECT * FROM interoperability.""UserAllGroupsView"";
            END IF;
            
            flag:=FALSE;
            SELECT true INTO flag FROM pg_proc WHERE proname = 'func_trig_userallgroups_refresh';
            IF COALESCE(flag, FALSE) = TRUE THEN
                DROP TRIGGER trig_userusergroups_userallgroups_refresh ON interoperability.""UserUserGroups"";
                DROP TRIGGER trig_usergroupsusergroups_userallgroups_refresh ON interoperability.""UserGroupUserGroups"";
                DROP FUNCTION interoperability.func_trig_userallgroups_refresh();
            END IF;
            
            flag:=FALSE;
            SELECT true INTO flag FROM pg_proc WHERE proname = 'proc_userallgroups_refresh';
            IF COALESCE(flag, FALSE) = FALSE THEN
CREATE OR REPLACE PROCEDURE interoperability.proc_userallgroups_refresh(UserId integer, GroupId integer) LANGUAGE 'plpgsql'
AS $BODY$
DECLARE
BEGIN
	IF(GroupId IS NOT NULL) THEN	
		DELETE FROM interoperability.""UserAllGroups"" 
		USING interoperability.""UserAllGroups"" t
		LEFT JOIN interoperability.""UserAllGroupsView"" v ON t.""User_Id"" = v.""User_Id"" AND t.""UserGroup_Id"" = v.""UserGroup_Id"" AND v.""UserGroup_Id"" = GroupId
		WHERE v.""UserGroup_Id"" IS NULL AND t.""UserGroup_Id"" = GroupId
		  AND t.""User_Id"" = ""UserAllGroups"".""User_Id"" AND t.""UserGroup_Id"" = ""UserAllGroups"".""UserGroup_Id"";

		INSERT INTO interoperability.""UserAllGroups"" 
		SELECT v.* FROM interoperability.""UserAllGroupsView"" v
		LEFT JOIN interoperability.""UserAllGroups"" t ON t.""User_Id"" = v.""User_Id"" AND t.""UserGroup_Id"" = v.""UserGroup_Id"" AND t.""UserGroup_Id"" = GroupId
		WHERE t.""UserGroup_Id"" IS NULL AND v.""UserGroup_Id"" = GroupId;
	ELSEIF(UserId IS NOT NULL) THEN	
		DELETE FROM interoperability.""UserAllGroups"" 
		USING interoperability.""UserAllGroups"" t
		LEFT JOIN interoperability.""UserAllGroupsView"" v ON t.""User_Id"" = v.""User_Id"" AND t.""UserGroup_Id"" = v.""UserGroup_Id"" AND v.""User_Id"" = UserId
		WHERE v.""UserGroup_Id"" IS NULL AND t.""User_Id"" = UserId
		  AND t.""User_Id"" = ""UserAllGroups"".""User_Id"" AND t.""UserGroup_Id"" = ""UserAllGroups"".""UserGroup_Id"";

		INSERT INTO interoperability.""UserAllGroups"" 
		SELECT v.* FROM interoperability.""UserAllGroupsView"" v
		LEFT JOIN interoperability.""UserAllGroups"" t ON t.""User_Id"" = v.""User_Id"" AND t.""UserGroup_Id"" = v.""UserGroup_Id"" AND t.""User_Id"" = UserId
		WHERE t.""UserGroup_Id"" IS NULL AND v.""User_Id"" = UserId;
	ELSE
		DELETE FROM interoperability.""UserAllGroups"" 
		USING interoperability.""UserAllGroups"" t
		LEFT JOIN interoperability.""UserAllGroupsView"" v ON t.""User_Id"" = v.""User_Id"" AND t.""UserGroup_Id"" = v.""UserGroup_Id""
		WHERE v.""UserGroup_Id"" IS NULL 
		  AND t.""User_Id"" = ""UserAllGroups"".""User_Id"" AND t.""UserGroup_Id"" = ""UserAllGroups"".""UserGroup_Id"";

		INSERT INTO interoperability.""UserAllGroups"" 
		SELECT v.* FROM interoperability.""UserAllGroupsView"" v
		LEFT JOIN interoperability.""UserAllGroups"" t ON t.""User_Id"" = v.""User_Id"" AND t.""UserGroup_Id"" = v.""UserGroup_Id""
		WHERE t.""UserGroup_Id"" IS NULL;		
	END IF;	
END;
$BODY$;
            END IF;
        END
        $$ LANGUAGE plpgsql";

	    public override void Up()
        {
            // The whole script goes to the database as a single statement, so the checks and
            // changes run in the order they are written.
            Sql(Prerequisites);
        }
        
        /// <summary>
        /// Down is empty, so a rollback leaves the table, the renamed view and the procedure in
        /// place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
