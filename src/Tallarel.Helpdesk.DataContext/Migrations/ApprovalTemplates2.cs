/*
 * Adds a nullable text column Hint to approval path positions, and drops it again on rollback.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;

    public sealed partial class ApprovalTemplates2 : DbMigration {
        public override void Up() {
            AddColumn("helpdesk.TicketApprovalPathPositions", "Hint", c => c.String());
        }

        public override void Down() {
            // Dropping the column discards any stored hints.
            DropColumn("helpdesk.TicketApprovalPathPositions", "Hint");
        }
    }
}
