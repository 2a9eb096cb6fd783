/*
 * Up creates two tables in the businessview schema and Down removes them. CacheEntries is a
 * key/value table keyed by a string of up to 128 characters. EmailStamps is keyed by a Guid and
 * holds a required MessageId and a creation date. It also has two optional links to Users and a
 * Discriminator column, which Entity Framework uses to keep rows of more than one entity type in
 * one table.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace Tallarel.BusinessView.DataContext.Migrations
{
    public partial class EmailSenderEntityAdded : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "businessview.CacheEntries",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        Value = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // From_Id and To_Id are nullable ints, so a stamp may lack either user. MessageId,
            // From_Id and To_Id each get an index for lookups.
            CreateTable(
                "businessview.EmailStamps",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        MessageId = c.String(nullable: false, maxLength: 128),
                        From_Id = c.Int(),
                        To_Id = c.Int(),
                        CreationDate = c.DateTime(nullable: false),
                        Discriminator = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.MessageId)
                .Index(t => t.From_Id)
                .Index(t => t.To_Id);
            // Both foreign keys point at businessview.Users.Id, so that table must already exist
            // when this runs.
            AddForeignKey("businessview.EmailStamps", "From_Id", "businessview.Users", "Id");
            AddForeignKey("businessview.EmailStamps", "To_Id", "businessview.Users", "Id");
            
        }
        
        public override void Down()
        {
            // Down undoes Up in reverse: the foreign keys first, then the indexes, then the
            // tables.
            DropForeignKey("businessview.EmailStamps", "To_Id", "businessview.Users");
            DropForeignKey("businessview.EmailStamps", "From_Id", "businessview.Users");
            DropIndex("businessview.EmailStamps", new[] { "To_Id" });
            DropIndex("businessview.EmailStamps", new[] { "From_Id" });
            DropIndex("businessview.EmailStamps", new[] { "MessageId" });
            DropTable("businessview.EmailStamps");
            DropTable("businessview.CacheEntries");
        }
    }
}
