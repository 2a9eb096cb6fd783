namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RenameColumnsInTicketMetricEventOrigin : DbMigration
    {
        /// <summary>
        /// Up maps the added group to ToUserGroup_Id and the removed group to FromUserGroup_Id.
        /// </summary>
        public override void Up()
        {
            RenameColumn("helpdesk.TicketMetricEventOrigins", "UserGroupAdded_Id", "ToUserGroup_Id");
            RenameColumn("helpdesk.TicketMetricEventOrigins", "UserGroupRemoved_Id", "FromUserGroup_Id");
        }
        
        public override void Down()
        {
            // Index names follow the IX_<column> pattern, so each one is renamed back to match its
            // earlier column name.
            RenameIndex(table: "helpdesk.TicketMetricEventOrigins", name: "IX_FromUserGroup_Id", newName: "IX_UserGroupRemoved_Id");
            RenameIndex(table: "helpdesk.TicketMetricEventOrigins", name: "IX_ToUserGroup_Id", newName: "IX_UserGroupAdded_Id");
        }
    }
}
