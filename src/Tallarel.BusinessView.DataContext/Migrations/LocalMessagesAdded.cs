/*
 * Adds and removes the LocalEmailMessages table, which keeps an outgoing email string together
 * with its creation time.
 */
using System;
using System.Data.Entity.Migrations;
namespace Tallarel.BusinessView.DataContext.Migrations
{
    public partial class LocalMessagesAdded : DbMigration
    {
        public override void Up()
        {
            // Id has no identity setting, so callers must supply each Guid; OutgoingEmail may be
            // null.
            CreateTable(
                "businessview.LocalEmailMessages",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        CreationDate = c.DateTime(nullable: false),
                        OutgoingEmail = c.String(),
                    })
                .PrimaryKey(t => t.Id);
        }
        
        public override void Down()
        {
            DropTable("businessview.LocalEmailMessages");
        }
    }
}
