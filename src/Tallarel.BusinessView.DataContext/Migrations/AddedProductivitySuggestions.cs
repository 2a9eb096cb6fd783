namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class AddedProductivitySuggestions : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddedProductivitySuggestions));
        
        public override void Up()
        {
            CreateTable(
                "businessview.ProductivitySuggestions",
                c => new
                    {
                        Id = c.Guid(nullable: false),
                        SuggestedProductivity = c.Int(nullable: false),
                        Comment = c.String(),
                        CreationDateTime = c.DateTime(nullable: false),
                        Status = c.Int(nullable: false),
                        ProcessingDateTime = c.DateTime(),
                        ProcessingUser_Id = c.Int(),
                        Requester_Id = c.Int(nullable: false),
                        Application_Id = c.Int(),
                        Website_Id = c.Int(),
                        Discriminator = c.String(nullable: false),
                        ProcessingUserComment = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("businessview.Applications", t => t.Application_Id)
                .ForeignKey("businessview.Websites", t => t.Website_Id)
                .Index(t => t.SuggestedProductivity)
                .Index(t => t.CreationDateTime)
                .Index(t => t.Status)
                .Index(t => t.ProcessingDateTime)
                .Index(t => t.ProcessingUser_Id)
                .Index(t => t.Requester_Id)
                .Index(t => t.Application_Id)
                .Index(t => t.Website_Id);
            AddForeignKey("businessview.ProductivitySuggestions", "ProcessingUser_Id", "businessview.Users", "Id");
            AddForeignKey("businessview.ProductivitySuggestions", "Requester_Id", "businessview.Users", "Id");
            
        }
        
        public override void Down()
        {
            DropForeignKey("businessview.ProductivitySuggestions", "Website_Id", "businessview.Websites");
            DropForeignKey("businessview.ProductivitySuggestions", "Application_Id", "businessview.Applications");
            DropForeignKey("businessview.ProductivitySuggestions", "Requester_Id", "businessview.Users");
            DropForeignKey("businessview.ProductivitySuggestions", "ProcessingUser_Id", "businessview.Users");
            DropIndex("businessview.ProductivitySuggestions", new[] { "Website_Id" });
            DropIndex("businessview.ProductivitySuggestions", new[] { "Application_Id" });
            DropIndex("businessview.ProductivitySuggestions", new[] { "Requester_Id" });
            DropIndex("businessview.ProductivitySuggestions", new[] { "ProcessingUser_Id" });
            DropIndex("businessview.ProductivitySuggestions", new[] { "ProcessingDateTime" });
            DropIndex("businessview.ProductivitySuggestions", new[] { "Status" });
            DropIndex("businessview.ProductivitySuggestions", new[] { "CreationDateTime" });
            DropIndex("businessview.ProductivitySuggestions", new[] { "SuggestedProductivity" });
            DropTable("businessview.ProductivitySuggestions");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202006230443573_AddedProductivitySuggestions"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
