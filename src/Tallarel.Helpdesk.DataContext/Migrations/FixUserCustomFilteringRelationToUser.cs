namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class FixUserCustomFilteringRelationToUser : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixUserCustomFilteringRelationToUser));
        
        string IMigrationMetadata.Id
        {
            get { return "201702241732168_FixUserCustomFilteringRelationToUser"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            DropForeignKey("helpdesk.Views", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings");
            DropForeignKey("helpdesk.FilterGroups", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings");
            DropIndex("helpdesk.FilterGroups", new[] { "UserCustomFiltering_Id" });
            DropIndex("helpdesk.UserCustomFilterings", new[] { "User_Id" });
            DropIndex("helpdesk.Views", new[] { "UserCustomFiltering_Id" });
            RenameColumn(table: "helpdesk.UserCustomFilterings", name: "Id", newName: "Id_Old");
            RenameColumn(table: "helpdesk.UserCustomFilterings", name: "User_Id", newName: "Id");
            AlterColumn("helpdesk.UserCustomFilterings", "Id", c => c.Int(nullable: false));
            DropPrimaryKey("helpdesk.UserCustomFilterings");
            RenameColumn(table: "helpdesk.FilterGroups", name: "UserCustomFiltering_Id", newName: "UserCustomFiltering_Id_Old");
            AddColumn("helpdesk.FilterGroups", "UserCustomFiltering_Id", c => c.Int(nullable: false, defaultValue: 0));
            RenameColumn(table: "helpdesk.Views", name: "UserCustomFiltering_Id", newName: "UserCustomFiltering_Id_Old");
            AddColumn("helpdesk.Views", "UserCustomFiltering_Id", c => c.Int(nullable: false, defaultValue: 0));
            Sql( @"
                UPDATE helpdesk.""FilterGroups"" SET 
                ""UserCustomFiltering_Id"" = (SELECT ""Id"" FROM helpdesk.""UserCustomFilterings"" WHERE ""Id_Old"" = ""UserCustomFiltering_Id_Old"");
            " );
            Sql( @"
                UPDATE helpdesk.""Views"" SET 
                ""UserCustomFiltering_Id"" = (SELECT ""Id"" FROM helpdesk.""UserCustomFilterings"" WHERE ""Id_Old"" = ""UserCustomFiltering_Id_Old"");
            " );
            AddPrimaryKey("helpdesk.UserCustomFilterings", "Id");
            CreateIndex("helpdesk.FilterGroups", "UserCustomFiltering_Id");
            CreateIndex("helpdesk.UserCustomFilterings", "Id");
            CreateIndex("helpdesk.Views", "UserCustomFiltering_Id");
            AddForeignKey("helpdesk.Views", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.FilterGroups", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings", "Id", cascadeDelete: true);
            DropColumn("helpdesk.UserCustomFilterings", "Id_Old");
            DropColumn("helpdesk.FilterGroups", "UserCustomFiltering_Id_Old");
            DropColumn("helpdesk.Views", "UserCustomFiltering_Id_Old");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.FilterGroups", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings");
            DropForeignKey("helpdesk.Views", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings");
            DropIndex("helpdesk.Views", new[] { "UserCustomFiltering_Id" });
            DropIndex("helpdesk.UserCustomFilterings", new[] { "Id" });
            DropIndex("helpdesk.FilterGroups", new[] { "UserCustomFiltering_Id" });
            DropPrimaryKey("helpdesk.UserCustomFilterings");
            RenameColumn(table: "helpdesk.UserCustomFilterings", name: "Id", newName: "User_Id");
            AddColumn("helpdesk.UserCustomFilterings", "Id", c => c.Guid(nullable: false, identity: true));
            RenameColumn(table: "helpdesk.Views", name: "UserCustomFiltering_Id", newName: "UserCustomFiltering_Id_Old");
            AddColumn("helpdesk.Views", "UserCustomFiltering_Id", c => c.Guid(nullable: false, defaultValue: Guid.Empty));
            RenameColumn(table: "helpdesk.FilterGroups", name: "UserCustomFiltering_Id", newName: "UserCustomFiltering_Id_Old");
            AddColumn("helpdesk.FilterGroups", "UserCustomFiltering_Id", c => c.Guid(nullable: false, defaultValue: Guid.Empty));
            Sql( @"
                UPDATE helpdesk.""FilterGroups"" SET 
                ""UserCustomFiltering_Id"" = (SELECT ""Id"" FROM helpdesk.""UserCustomFilterings"" WHERE ""User_Id"" = ""UserCustomFiltering_Id_Old"");
            " );
            Sql( @"
                UPDATE helpdesk.""Views"" SET 
                ""UserCustomFiltering_Id"" = (SELECT ""Id"" FROM helpdesk.""UserCustomFilterings"" WHERE ""User_Id"" = ""UserCustomFiltering_Id_Old"");
            " );
            AddPrimaryKey("helpdesk.UserCustomFilterings", "Id");
            CreateIndex("helpdesk.Views", "UserCustomFiltering_Id");
            CreateIndex("helpdesk.UserCustomFilterings", "User_Id");
            CreateIndex("helpdesk.FilterGroups", "UserCustomFiltering_Id");
            AddForeignKey("helpdesk.FilterGroups", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings", "Id");
            AddForeignKey("helpdesk.Views", "UserCustomFiltering_Id", "helpdesk.UserCustomFilterings", "Id");
            DropColumn("helpdesk.FilterGroups", "UserCustomFiltering_Id_Old");
            DropColumn("helpdesk.Views", "UserCustomFiltering_Id_Old");
        }
    }
}
