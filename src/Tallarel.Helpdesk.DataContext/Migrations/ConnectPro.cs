using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class ConnectPro : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConnectPro));
        
        string IMigrationMetadata.Id
        {
            get { return "202404171206054_ConnectPro"; }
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
            AddColumn("helpdesk.RoomEvents", "Ticket_Id", c => c.Guid());
            AddColumn("helpdesk.Rooms", "RoomStatus", c => c.Int());
            AddColumn("helpdesk.Rooms", "Discriminator", c => c.String(nullable: false, maxLength: 128, defaultValue: "Room"));
            AddColumn("helpdesk.Rooms", "Complainant_Id", c => c.Int());
            CreateIndex("helpdesk.RoomEvents", "Ticket_Id");
            CreateIndex("helpdesk.Rooms", "Complainant_Id");
            AddForeignKey("helpdesk.Rooms", "Complainant_Id", "interoperability.Users", "Id", cascadeDelete: true);
            AddForeignKey("helpdesk.RoomEvents", "Ticket_Id", "helpdesk.Tickets", "Id", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.RoomEvents", "Ticket_Id", "helpdesk.Tickets");
            DropForeignKey("helpdesk.Rooms", "Complainant_Id", "interoperability.Users");
            DropIndex("helpdesk.Rooms", new[] { "Complainant_Id" });
            DropIndex("helpdesk.RoomEvents", new[] { "Ticket_Id" });
            DropColumn("helpdesk.Rooms", "Complainant_Id");
            DropColumn("helpdesk.Rooms", "Discriminator");
            DropColumn("helpdesk.Rooms", "RoomStatus");
            DropColumn("helpdesk.RoomEvents", "Ticket_Id");
        }
    }
}
