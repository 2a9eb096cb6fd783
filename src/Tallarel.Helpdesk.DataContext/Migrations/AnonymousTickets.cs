namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class AnonymousTickets : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AnonymousTickets));
        
        string IMigrationMetadata.Id
        {
            get { return "202111221620115_AnonymousTickets"; }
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
            DropIndex("helpdesk.Tickets", new[] { "CreatorUser_Id" });
            DropIndex("helpdesk.Tickets", new[] { "Requester_Id" });
            AddColumn("helpdesk.Categories", "AvailableForAnonymousTicket", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("helpdesk.Categories", "Description", c => c.String());
            AlterColumn("helpdesk.Tickets", "CreatorUser_Id", c => c.Int());
            AlterColumn("helpdesk.Tickets", "Requester_Id", c => c.Int());
            CreateIndex("helpdesk.Tickets", "CreatorUser_Id");
            CreateIndex("helpdesk.Tickets", "Requester_Id");
            Sql(@"DELETE FROM helpdesk.""UserDetails"" WHERE ""Id"" IN (
	SELECT (
		SELECT ""Id"" 
		FROM helpdesk.""UserDetails"" t2 
		WHERE t2.""User_Id"" = t1.""User_Id""
		OFFSET 0 LIMIT 1) as ""Id""
	FROM helpdesk.""UserDetails"" t1
	GROUP BY ""User_Id""
	HAVING COUNT(1) > 1
);");
            Sql(@"DELETE FROM helpdesk.""TicketVisibilitySettings"" WHERE ""Id"" IN (
	SELECT (
		SELECT ""Id"" 
		FROM helpdesk.""TicketVisibilitySettings"" t2 
		WHERE t2.""User_Id"" = t1.""User_Id""
		OFFSET 0 LIMIT 1) as ""Id""
	FROM helpdesk.""TicketVisibilitySettings"" t1
	GROUP BY ""User_Id""
	HAVING COUNT(1) > 1
);");
            DropIndex("helpdesk.UserDetails", "IX_User_Id");
            CreateIndex("helpdesk.UserDetails", "User_Id", unique: true, name: "IX_User_Id");
            DropIndex("helpdesk.TicketVisibilitySettings", "IX_User_Id");
            CreateIndex("helpdesk.TicketVisibilitySettings", "User_Id", unique: true, name: "IX_User_Id");
        }
        
        public override void Down()
        {
            DropIndex("helpdesk.Tickets", new[] { "Requester_Id" });
            DropIndex("helpdesk.Tickets", new[] { "CreatorUser_Id" });
            AlterColumn("helpdesk.Tickets", "Requester_Id", c => c.Int(nullable: false));
            AlterColumn("helpdesk.Tickets", "CreatorUser_Id", c => c.Int(nullable: false));
            DropColumn("helpdesk.Categories", "Description");
            DropColumn("helpdesk.Categories", "AvailableForAnonymousTicket");
            CreateIndex("helpdesk.Tickets", "Requester_Id");
            CreateIndex("helpdesk.Tickets", "CreatorUser_Id");
        }
    }
}
