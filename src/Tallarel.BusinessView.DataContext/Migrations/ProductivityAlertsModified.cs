/*
 * Creates the UserProductivityAlerts table keyed by a Guid, with an index on UserId, then renames
 * the user key column to User_Id and links it to businessview.Users without cascade delete. Down
 * reverses the rename and relinks with cascade delete.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ProductivityAlertsModified : DbMigration
    {
        public override void Up()
        {
            CreateTable("businessview.UserProductivityAlerts", c => new { Id = c.Guid(nullable: false, identity: true), RequiredProductivityAlertThreshold = c.Int(), AllowedUnProductiveAlertThreshold = c.Int(), ProductivityIndex = c.Double(nullable: false), TotalWorkTime = c.Int(nullable: false), ActivityTime = c.Int(nullable: false), ProductiveTime = c.Int(nullable: false), UnProductiveTime = c.Int(nullable: false), NeutralTime = c.Int(nullable: false), AwayTime = c.Int(nullable: false), CreationDateTime = c.DateTime(nullable: false), UserId = c.Int(nullable: false) }).PrimaryKey(t => t.Id).Index(t => t.UserId);
            // The foreign key is dropped before the column and index are renamed and added again
            // afterwards on User_Id, so the constraint points at the current column name; the
            // index is renamed in step so its name still follows the column.
            DropForeignKey("businessview.UserProductivityAlerts", "UserId", "businessview.Users");
            RenameColumn(table: "businessview.UserProductivityAlerts", name: "UserId", newName: "User_Id");
            RenameIndex(table: "businessview.UserProductivityAlerts", name: "IX_UserId", newName: "IX_User_Id");
            AddForeignKey("businessview.UserProductivityAlerts", "User_Id", "businessview.Users", "Id", cascadeDelete: false);
        }
        
        public override void Down()
        {
            DropForeignKey("businessview.UserProductivityAlerts", "User_Id", "businessview.Users");
            RenameIndex(table: "businessview.UserProductivityAlerts", name: "IX_User_Id", newName: "IX_UserId");
            RenameColumn(table: "businessview.UserProductivityAlerts", name: "User_Id", newName: "UserId");
            // On rollback the link is restored with cascade delete, so deleting a user also
            // deletes that user's alerts.
            AddForeignKey("businessview.UserProductivityAlerts", "UserId", "businessview.Users", "Id", cascadeDelete: true);
        }
    }
}
