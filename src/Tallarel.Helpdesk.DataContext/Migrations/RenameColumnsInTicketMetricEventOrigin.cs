/*
 * Renames the two user-group columns of helpdesk.TicketMetricEventOrigins, with Added becoming To
 * and Removed becoming From, and Down maps them back.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RenameColumnsInTicketMetricEventOrigin : DbMigration
    {
        public override void Up()
        {
            // RenameColumn keeps the stored ids, so existing rows keep their values without any
            // copying.
            RenameColumn("helpdesk.TicketMetricEventOrigins", "UserGroupAdded_Id", "ToUserGroup_Id");
            RenameColumn("helpdesk.TicketMetricEventOrigins", "UserGroupRemoved_Id", "FromUserGroup_Id");
        }
        
        public override void Down()
        {
            // Only the columns were renamed; their indexes kept their names.
            RenameColumn("helpdesk.TicketMetricEventOrigins", "FromUserGroup_Id", "UserGroupRemoved_Id");
            RenameColumn("helpdesk.TicketMetricEventOrigins", "ToUserGroup_Id", "UserGroupAdded_Id");
        }
    }
}
