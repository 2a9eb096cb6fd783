/*
 * Replaces the businessview.UserAllGroups table with a PostgreSQL view of the same name. Down is
 * empty, so rolling back leaves the view in place.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AllUsersGroupsFix : DbMigration
    {
        public override void Up()
        {
            DropTable("businessview.UserAllGroups");
            // The view lists each user with their direct groups from UserUserGroups. It also
            // follows UserGroupUserGroups links from UserGroup_Id to UserGroup_Id1 recursively.
            // For example, if user 1 is in A, A links to B and B links to C, the view gives (1,A),
            // (1,B) and (1,C). UNION discards duplicate rows, so the recursion stops once no new
            // pairs appear.
            Sql(@"
CREATE OR REPLACE VIEW businessview.""UserAllGroups"" AS 
 WITH RECURSIVE groups AS (
         SELECT ""UserUserGroups"".""User_Id"",
            ""UserUserGroups"".""UserGroup_Id""
           FROM businessview.""UserUserGroups""
        ), nestedgroups AS (
         SELECT gr1.""User_Id"",
            ugug.""UserGroup_Id1"" AS ""UserGroup_Id""
           FROM businessview.""UserGroupUserGroups"" ugug
             JOIN groups gr1 ON gr1.""UserGroup_Id"" = ugug.""UserGroup_Id""
        UNION
         SELECT ng.""User_Id"",
            ugug1.""UserGroup_Id1""
           FROM nestedgroups ng
             JOIN businessview.""UserGroupUserGroups"" ugug1 ON ugug1.""UserGroup_Id"" = ng.""UserGroup_Id""
        )
 SELECT nestedgroups.""User_Id"",
    nestedgroups.""UserGroup_Id""
   FROM nestedgroups
UNION
 SELECT groups.""User_Id"",
    groups.""UserGroup_Id""
   FROM groups");
        }
        
        public override void Down()
        {
        }
    }
}
