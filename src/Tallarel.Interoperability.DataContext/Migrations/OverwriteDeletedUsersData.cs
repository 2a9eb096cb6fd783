/*
 * Blanks the name, email, job title and phone fields of users that are deleted, and of merged
 * users tied to a deleted user.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class OverwriteDeletedUsersData : DbMigration
    {
        public override void Up()
        {
            // A merged row is cleared when its Id appears as UserMerged_Id in UserUserMerged next
            // to a User_Id whose user is deleted. For example, user 3 is deleted and row (3, 8)
            // exists, so merged user 8 is blanked.
            Sql(
@"UPDATE interoperability.""Users""
	            SET 
	            ""UserName""='', 
	            ""Email""='', 
	            ""FullName""='', 
	            ""JobTitle""='', 
	            ""PhoneNumber""='', 
	            ""MobilePhone""=''
	            WHERE ""Deleted"" IS TRUE OR 
	            (
		            ""Merged"" IS TRUE AND ""Id"" IN (
			            SELECT uum.""UserMerged_Id"" 
			            FROM interoperability.""UserUserMerged"" uum 
			            JOIN interoperability.""Users"" u ON u.""Id""=uum.""User_Id"" AND u.""Deleted"" IS TRUE 
		            )
	            )");
        }
        
        /// <summary>
        /// Down is empty, because blanked values cannot be recovered.
        /// </summary>
        public override void Down()
        {
        }
    }
}
