/*
 * Reshapes the helpdesk.TicketMetricEventOrigins table so that each row points at rows in
 * helpdesk.TicketEvents instead of holding its own references to old and new assignee, category,
 * priority and requester, the ticket, and status and comment values. Up removes the nine foreign
 * keys and indexes on the old reference columns. It then adds seven nullable Guid columns with
 * indexes and named foreign keys to helpdesk.TicketEvents, and drops twelve old columns. Down runs
 * the same kinds of steps in reverse to restore the old columns, keys and indexes. Neither
 * direction copies values between the old and new columns, so whatever the dropped columns held is
 * lost on that run.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RefactorOfTicketMetricEventOrigin : DbMigration
    {
        /// <summary>
        /// Steps run in dependency order: a column can only be dropped once its foreign key and
        /// index are gone, and a foreign key on a new column needs that column to exist first.
        /// </summary>
        public override void Up()
        {
            // This overload finds the constraint by dependent column and principal table, so it
            // locates the convention-named keys that Down creates without an explicit name; each
            // of the nine has a matching index dropped below.
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewAssignee_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldAssignee_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewCategory_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldCategory_Id", "helpdesk.Categories");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewPriority_Id", "helpdesk.Priorities");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldPriority_Id", "helpdesk.Priorities");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "NewRequester_Id", "helpdesk.Users");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "OldRequester_Id", "helpdesk.Users");
            // The indexes must go before the DropColumn calls at the end, otherwise the database
            // refuses to drop a column that an index still covers.
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "NewAssignee_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "OldAssignee_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "NewCategory_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "OldCategory_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "Ticket_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "NewPriority_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "OldPriority_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "NewRequester_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "OldRequester_Id" });
            // Guid() leaves the column nullable, which lets it be added to a table that already
            // has rows without supplying a default; every existing row starts with all seven new
            // columns null.
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_Id", c => c.Guid());
            // One single-column index per new reference column, mirroring the per-column indexes
            // dropped above.
            CreateIndex("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_Id");
            // Each key gets an explicit name because Down drops these by name, so renaming any of
            // them here means changing the matching DropForeignKey in Down too; all seven
            // reference the Id column of the same table.
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_Id", "helpdesk.TicketEvents", "Id", name: "TicketAssigneeChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_Id", "helpdesk.TicketEvents", "Id", name: "TicketCategoryChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_Id", "helpdesk.TicketEvents", "Id", name: "TicketCommentAddedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_Id", "helpdesk.TicketEvents", "Id", name: "TicketCreatedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_Id", "helpdesk.TicketEvents", "Id", name: "TicketPriorityChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_Id", "helpdesk.TicketEvents", "Id", name: "TicketRequesterChangedEvent_FK");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_Id", "helpdesk.TicketEvents", "Id", name: "TicketStatusChangedEvent_FK");
            // These three columns held values rather than references, so they had no key or index
            // to remove earlier.
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedOrigin_TicketCommentAddedId");
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedOrigin_OldStatus");
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedOrigin_NewStatus");
            // These nine columns can be dropped only because their foreign keys and indexes were
            // removed at the start of Up.
            DropColumn("helpdesk.TicketMetricEventOrigins", "NewAssignee_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "OldAssignee_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "NewCategory_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "OldCategory_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "Ticket_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "NewPriority_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "OldPriority_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "NewRequester_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "OldRequester_Id");
        }
        
        /// <summary>
        /// Down puts back the column layout from before Up, but every restored value is null, since
        /// Up discarded the old data and the new event columns are dropped here without being
        /// copied back.
        /// </summary>
        public override void Down()
        {
            // Requester and assignee columns come back as Int because they reference
            // helpdesk.Users, while the priority, ticket and category references are Guid; each
            // type has to match the referenced Id column for the AddForeignKey calls below to
            // succeed.
            AddColumn("helpdesk.TicketMetricEventOrigins", "OldRequester_Id", c => c.Int());
            AddColumn("helpdesk.TicketMetricEventOrigins", "NewRequester_Id", c => c.Int());
            AddColumn("helpdesk.TicketMetricEventOrigins", "OldPriority_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "NewPriority_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "Ticket_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "OldCategory_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "NewCategory_Id", c => c.Guid());
            AddColumn("helpdesk.TicketMetricEventOrigins", "OldAssignee_Id", c => c.Int());
            AddColumn("helpdesk.TicketMetricEventOrigins", "NewAssignee_Id", c => c.Int());
            // The two status columns and the comment id return as plain values with no foreign key
            // or index.
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedOrigin_NewStatus", c => c.Int());
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedOrigin_OldStatus", c => c.Int());
            AddColumn("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedOrigin_TicketCommentAddedId", c => c.Guid());
            // These keys are dropped by the names given in Up's AddForeignKey calls, so the names
            // in both methods have to stay identical or this step fails.
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_FK");
            DropForeignKey("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_FK");
            // Indexes go before their columns, for the same reason as in Up.
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "TicketStatusChangedEvent_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "TicketRequesterChangedEvent_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "TicketPriorityChangedEvent_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "TicketCreatedEvent_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "TicketCommentAddedEvent_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "TicketCategoryChangedEvent_Id" });
            DropIndex("helpdesk.TicketMetricEventOrigins", new[] { "TicketAssigneeChangedEvent_Id" });
            // Dropping these discards every event link recorded since Up ran.
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketStatusChangedEvent_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketRequesterChangedEvent_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketPriorityChangedEvent_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketCreatedEvent_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketCommentAddedEvent_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketCategoryChangedEvent_Id");
            DropColumn("helpdesk.TicketMetricEventOrigins", "TicketAssigneeChangedEvent_Id");
            // Indexes are recreated on the restored columns before their foreign keys are added,
            // matching the layout that Up removed.
            CreateIndex("helpdesk.TicketMetricEventOrigins", "OldRequester_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "NewRequester_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "OldPriority_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "NewPriority_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "Ticket_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "OldCategory_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "NewCategory_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "OldAssignee_Id");
            CreateIndex("helpdesk.TicketMetricEventOrigins", "NewAssignee_Id");
            // These keys are added without a name, so they get convention names again; that is
            // what Up's column-based DropForeignKey calls look up if Up is run once more.
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "OldRequester_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "NewRequester_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "OldPriority_Id", "helpdesk.Priorities", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "NewPriority_Id", "helpdesk.Priorities", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "Ticket_Id", "helpdesk.Tickets", "Id");
            // Only the two category keys are restored with cascadeDelete, so deleting a category
            // also deletes origin rows that reference it; the other seven keys do not cascade.
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "OldCategory_Id", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "NewCategory_Id", "helpdesk.Categories", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "OldAssignee_Id", "helpdesk.Users", "Id");
            AddForeignKey("helpdesk.TicketMetricEventOrigins", "NewAssignee_Id", "helpdesk.Users", "Id");
        }
    }
}
