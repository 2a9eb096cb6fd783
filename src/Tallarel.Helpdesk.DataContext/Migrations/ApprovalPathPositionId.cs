namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ApprovalPathPositionId : DbMigration
    {
        public override void Up()
        {
            // The positions get a key of their own, so that moving and removing an approver can
            // change the Order of the others. A ticket still holds each order once; the check waits
            // for the commit, as a move or a removal shifts the orders one row at a time.
            DropPrimaryKey("helpdesk.TicketApprovalPathPositions");
            AddColumn("helpdesk.TicketApprovalPathPositions", "Id", c => c.Int(nullable: false, identity: true));
            AddPrimaryKey("helpdesk.TicketApprovalPathPositions", "Id");
            Sql(@"ALTER TABLE ""helpdesk"".""TicketApprovalPathPositions"" ADD CONSTRAINT ""TicketApprovalPathPositions_IX_TicketId_Order"" UNIQUE (""TicketId"", ""Order"") DEFERRABLE INITIALLY DEFERRED");
        }
        
        public override void Down()
        {
            Sql(@"ALTER TABLE ""helpdesk"".""TicketApprovalPathPositions"" DROP CONSTRAINT ""TicketApprovalPathPositions_IX_TicketId_Order""");
            DropPrimaryKey("helpdesk.TicketApprovalPathPositions");
            DropColumn("helpdesk.TicketApprovalPathPositions", "Id");
            AddPrimaryKey("helpdesk.TicketApprovalPathPositions", new[] { "TicketId", "Order" });
        }
    }
}
