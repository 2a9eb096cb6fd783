namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddUserAllGroupsView : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddUserAllGroupsView));

        /// <remarks>Recursive/hierarchical query to take into account all the user to user group/user in group hierarchy (e.g. Users1 is in UserGroup1 that is in UserGroup2 => Users1 is in UserGroup2)</remarks>
        private const string DropUserAllGroupsViewQuery = "DROP VIEW helpdesk.\"UserAllGroups\";";
        private const string CreateUserAllGroupsViewQuery = @"
            CREATE OR REPLACE VIEW helpdesk.""UserAllGroups"" AS
                WITH RECURSIVE groups AS(
                   SELECT ""User_Id"", ""UserGroup_Id"" FROM helpdesk.""UserUserGroups""
                ),
                 nestedGroups AS(
                	SELECT gr1.""User_Id"",  ugug.""UserGroup_Id1"" AS ""UserGroup_Id"" FROM helpdesk.""UserGroupUserGroups"" ugug
                	INNER JOIN groups gr1 ON gr1.""UserGroup_Id"" = ugug.""UserGroup_Id""
                	UNION 
                	SELECT ng.""User_Id"", ugug1.""UserGroup_Id1"" FROM nestedGroups ng
                	INNER JOIN  helpdesk.""UserGroupUserGroups"" ugug1 ON ugug1.""UserGroup_Id"" = ng.""UserGroup_Id""
                )
                SELECT ""User_Id"", ""UserGroup_Id""
                FROM nestedGroups
                UNION SELECT ""User_Id"", ""UserGroup_Id"" FROM groups;";
        public override void Up() => Sql(CreateUserAllGroupsViewQuery);

        public override void Down() => Sql(DropUserAllGroupsViewQuery);

        string IMigrationMetadata.Id
        {
            get { return "201711141415399_AddUserAllGroupsView"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
