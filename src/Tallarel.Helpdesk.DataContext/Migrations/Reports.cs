namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Linq.Expressions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Reports : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "helpdesk.Reports",
                c => new
                    {
                        CheckSum = c.String(nullable: false, maxLength: 128, defaultValue: ""),
                        Query = c.DateTime(nullable: false, defaultValue: DateTime.MinValue),
                        Layout = c.Int(nullable: false, defaultValue: 0),
                        Zoom = c.Int(nullable: false, defaultValue: 0),
                        Description = c.String(),
                        Activity = c.DateTime(),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.CheckSum);
        }
        
        public override void Down()
        {
            DropTable("helpdesk.Reports");
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201608251218321_Reports"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Reports));
    }
}
