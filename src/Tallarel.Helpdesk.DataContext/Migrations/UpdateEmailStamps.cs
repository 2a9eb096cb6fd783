using System;
using System.Data.Entity.Migrations;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class UpdateEmailStamps : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropIndex("helpdesk.EmailStamps", new[] { "TicketEvent_Id" });
            AddColumn("helpdesk.EmailStamps", "Direction", c => c.Int(nullable: true));
            AddColumn("helpdesk.EmailStamps", "Absence_Id", c => c.Guid());
            AlterColumn("helpdesk.EmailStamps", "TicketEvent_Id", c => c.Guid());

            Sql(@"UPDATE helpdesk.""EmailStamps"" SET ""Direction"" = 0 WHERE ""Discriminator"" = 'IncomingEmailStamp';");
            Sql(@"UPDATE helpdesk.""EmailStamps"" SET ""Direction"" = 1 WHERE ""Discriminator"" = 'OutgoingEmailStamp';");
            Sql(@"UPDATE helpdesk.""EmailStamps"" SET ""Discriminator"" = 'TicketEmailStamp';");
            
            Sql(@"
                    DELETE FROM helpdesk.""EmailStamps""
                      WHERE (""Direction"" = 0 AND ""From_Id"" IS NULL) OR (""Direction"" = 1 AND ""To_Id"" IS NULL);
                ");
            
            CreateEmailStampsConstrains();

            AlterColumn("helpdesk.EmailStamps", "Direction", c => c.Int(nullable: false));
            CreateIndex("helpdesk.EmailStamps", "Absence_Id");
            CreateIndex("helpdesk.EmailStamps", "TicketEvent_Id");
            AddForeignKey("helpdesk.EmailStamps", "Absence_Id", "helpdesk.Absences", "Id", cascadeDelete: true);
        }

        public override void Down()
        {
            DropForeignKey("helpdesk.EmailStamps", "Absence_Id", "helpdesk.Absences");
            DropIndex("helpdesk.EmailStamps", new[] { "TicketEvent_Id" });
            DropIndex("helpdesk.EmailStamps", new[] { "Absence_Id" });
            AlterColumn("helpdesk.EmailStamps", "TicketEvent_Id", c => c.Guid(nullable: false));
            DropColumn("helpdesk.EmailStamps", "Absence_Id");
            DropColumn("helpdesk.EmailStamps", "Direction");
            CreateIndex("helpdesk.EmailStamps", "TicketEvent_Id");
        }

        public void CreateEmailStampsConstrains()
        {
            Sql(@"
                    ALTER TABLE helpdesk.""EmailStamps""
                      ADD CONSTRAINT ""From_Id_Not_Null_When_Incoming"" 
                      CHECK (""Direction"" <> 0 OR (""Direction"" = 0 AND ""From_Id"" IS NOT NULL));
                ");

            Sql(@"
                    ALTER TABLE helpdesk.""EmailStamps""
                      ADD CONSTRAINT ""To_Id_Not_Null_When_Outgoing"" 
                      CHECK (""Direction"" <> 1 OR (""Direction"" = 1 AND ""To_Id"" IS NOT NULL));
                ");
        }

        string IMigrationMetadata.Id
        {
            get { return "201702011212092_UpdateEmailStamps"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEmailStamps));
    }
}
