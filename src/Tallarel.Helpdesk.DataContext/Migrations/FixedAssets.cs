/*
 * Adds links between tickets and fixed assets, two related-asset settings on custom field forms,
 * and an optional asset reference on ticket events; Down undoes these in reverse order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FixedAssets : DbMigration
    {
        public override void Up()
        {
            // The composite key lets a ticket hold each FixedAssetId once. Only TicketId has a
            // foreign key, and it cascades so a ticket's asset rows go with it; FixedAssetId is
            // just indexed.
            CreateTable(
                "helpdesk.TicketAssets",
                c => new
                    {
                        TicketId = c.Guid(nullable: false),
                        FixedAssetId = c.Int(nullable: false),
                        Source = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.TicketId, t.FixedAssetId })
                .ForeignKey("helpdesk.Tickets", t => t.TicketId, cascadeDelete: true)
                .Index(t => t.TicketId)
                .Index(t => t.FixedAssetId);
            
            // Defaults fill existing forms: ShowRelatedAssets becomes true and
            // RelatedAssetsOnNewTicketForm becomes 0.
            AddColumn("helpdesk.CustomFieldForms", "ShowRelatedAssets", c => c.Boolean(nullable: false, defaultValue: true));
            AddColumn("helpdesk.CustomFieldForms", "RelatedAssetsOnNewTicketForm", c => c.Int(nullable: false, defaultValue: 0));
            // Nullable, so existing events keep no asset.
            AddColumn("helpdesk.TicketEvents", "FixedAssetId", c => c.Int());
            CreateIndex("helpdesk.TicketEvents", "FixedAssetId");
        }
        
        public override void Down()
        {
            // The foreign key and indexes are dropped before the table that holds them.
            DropForeignKey("helpdesk.TicketAssets", "TicketId", "helpdesk.Tickets");
            DropIndex("helpdesk.TicketAssets", new[] { "FixedAssetId" });
            DropIndex("helpdesk.TicketAssets", new[] { "TicketId" });
            DropIndex("helpdesk.TicketEvents", new[] { "FixedAssetId" });
            DropColumn("helpdesk.TicketEvents", "FixedAssetId");
            DropColumn("helpdesk.CustomFieldForms", "RelatedAssetsOnNewTicketForm");
            DropColumn("helpdesk.CustomFieldForms", "ShowRelatedAssets");
            DropTable("helpdesk.TicketAssets");
        }
    }
}
