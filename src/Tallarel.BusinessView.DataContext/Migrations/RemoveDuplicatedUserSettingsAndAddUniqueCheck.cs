/*
 * Deletes repeated UserDetails rows so that each User_Id keeps only its row with the greatest Id,
 * then enforces one row per user with a unique index.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemoveDuplicatedUserSettingsAndAddUniqueCheck : DbMigration
    {
        public override void Up()
        {
            Sql(@"DELETE FROM
                businessview.""UserDetails""  a
                    USING businessview.""UserDetails""  b
                WHERE
                    a.""Id"" < b.""Id""
                    AND a.""User_Id"" = b.""User_Id"";");

            // This must come after the delete, because creating a unique index fails while two
            // rows still share a User_Id.
            CreateIndex("businessview.UserDetails", "User_Id", unique: true, name: "UserDetails_IX_Unique_User_Id");
        }
        
        public override void Down()
        {
        }
    }
}
