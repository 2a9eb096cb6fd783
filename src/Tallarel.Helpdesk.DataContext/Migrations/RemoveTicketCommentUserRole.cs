/*
 * Drops the comment-event user-role column from helpdesk.TicketEvents; Down adds it back as a
 * non-nullable integer, but the values it held are not restored.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemoveTicketCommentUserRole : DbMigration
    {
        public override void Up()
        {
            DropColumn("helpdesk.TicketEvents", "TicketCommentAddedEvent_UserRole");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.TicketEvents", "TicketCommentAddedEvent_UserRole", c => c.Int(nullable: false));
        }
    }
}
