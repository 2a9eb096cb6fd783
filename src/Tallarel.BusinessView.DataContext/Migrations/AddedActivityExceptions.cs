/*
 * Creates the businessview.ActivityExceptions table and drops it on rollback. Each row has a Guid
 * key and a required GroupId linked to businessview.UserGroups. It may also point to an
 * application, a website or neither. Up builds the table with its keys and indexes, then adds the
 * GroupId constraint. Down removes all of these before dropping the table.
 */
namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedActivityExceptions : DbMigration
    {
        public override void Up()
        {
            // ApplicationId and WebsiteId are created with c.Int(), which is nullable, so their
            // foreign keys are optional. GroupId and the Discriminator string (up to 128
            // characters) are required. Each of the four columns gets its own named index.
            CreateTable(
                "businessview.ActivityExceptions",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        GroupId = c.Int(nullable: false),
                        ApplicationId = c.Int(),
                        WebsiteId = c.Int(),
                        Discriminator = c.String(nullable: false, maxLength: 128),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("businessview.Applications", t => t.ApplicationId)
                .ForeignKey("businessview.Websites", t => t.WebsiteId)
                .Index(t => t.GroupId, name: "IDX_ActivityException_GroupId")
                .Index(t => t.ApplicationId, name: "IDX_ActivityException_ApplicationId")
                .Index(t => t.WebsiteId, name: "IDX_ActivityException_WebsiteId")
                .Index(t => t.Discriminator, name: "IDX_ActivityException_Discriminator");
            // This GroupId constraint is added after CreateTable instead of through the fluent
            // ForeignKey chain, so it is a separate operation that Down must drop by name.
            AddForeignKey("businessview.ActivityExceptions", "GroupId", "businessview.UserGroups", "Id");
            
        }
        
        public override void Down()
        {
            // Down removes the three foreign keys first, then the four indexes, then the table,
            // which undoes everything Up created.
            DropForeignKey("businessview.ActivityExceptions", "WebsiteId", "businessview.Websites");
            DropForeignKey("businessview.ActivityExceptions", "ApplicationId", "businessview.Applications");
            DropForeignKey("businessview.ActivityExceptions", "GroupId", "businessview.UserGroups");
            DropIndex("businessview.ActivityExceptions", "IDX_ActivityException_WebsiteId");
            DropIndex("businessview.ActivityExceptions", "IDX_ActivityException_ApplicationId");
            DropIndex("businessview.ActivityExceptions", "IDX_ActivityException_GroupId");
            DropIndex("businessview.ActivityExceptions", "IDX_ActivityException_Discriminator");
            DropTable("businessview.ActivityExceptions");
        }
    }
}
