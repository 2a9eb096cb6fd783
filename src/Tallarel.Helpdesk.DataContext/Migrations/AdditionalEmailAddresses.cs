namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class AdditionalEmailAddresses : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AdditionalEmailAddresses));
        
        string IMigrationMetadata.Id
        {
            get { return "202411121659474_AdditionalEmailAddresses"; }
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
            DropForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents");
            CreateTable(
                "helpdesk.TicketMailReceivingAddresses",
                c => new
                    {
                        TicketId = c.Guid(nullable: false),
                        Order = c.Int(nullable: false),
                        Email = c.String(),
                        MailReceivingAddressType = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.TicketId, t.Order })
                .ForeignKey("helpdesk.Tickets", t => t.TicketId)
                .Index(t => t.TicketId)
                .Index(t => t.Email);
            
            AlterColumn("helpdesk.AutomationConditions", "TicketSourceChangedCondition_Argument", c => c.String());
            AlterColumn("helpdesk.AutomationConditions", "TicketSourceCondition_Argument", c => c.String());
            AddForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents", "Id", cascadeDelete: true);
            Sql(@"UPDATE helpdesk.""AutomationConditions"" SET ""TicketSourceCondition_Operator"" = CASE WHEN ""TicketSourceCondition_Operator""=0 AND ""TicketSourceCondition_Argument""='0' THEN 1 WHEN ""TicketSourceCondition_Operator""=0 AND ""TicketSourceCondition_Argument""='1' THEN 0 WHEN ""TicketSourceCondition_Operator""=1 AND ""TicketSourceCondition_Argument""='0' THEN 0 WHEN ""TicketSourceCondition_Operator""=1 AND ""TicketSourceCondition_Argument""='1' THEN 1 ELSE ""TicketSourceCondition_Operator"" END, ""TicketSourceCondition_Argument"" = NULL WHERE type = 'TicketSourceCondition' AND ""TicketSourceCondition_Argument"" IN ('0', '1');");
            Sql(@"UPDATE helpdesk.""AutomationConditions"" SET ""TicketSourceChangedCondition_Operator"" = CASE WHEN ""TicketSourceChangedCondition_Operator""=0 AND ""TicketSourceChangedCondition_Argument""='0' THEN 1 WHEN ""TicketSourceChangedCondition_Operator""=0 AND ""TicketSourceChangedCondition_Argument""='1' THEN 0 WHEN ""TicketSourceChangedCondition_Operator""=1 AND ""TicketSourceChangedCondition_Argument""='0' THEN 0 WHEN ""TicketSourceChangedCondition_Operator""=1 AND ""TicketSourceChangedCondition_Argument""='1' THEN 1 ELSE ""TicketSourceChangedCondition_Operator"" END, ""TicketSourceChangedCondition_Argument"" = NULL WHERE type = 'TicketSourceChangedCondition' AND ""TicketSourceChangedCondition_Argument"" IN ('0', '1');");
        }
        
        public override void Down()
        {
            DropForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents");
            DropForeignKey("helpdesk.TicketMailReceivingAddresses", "TicketId", "helpdesk.Tickets");
            DropIndex("helpdesk.TicketMailReceivingAddresses", new[] {"Email"});
            DropIndex("helpdesk.TicketMailReceivingAddresses", new[] {"TicketId"});
            AlterColumn("helpdesk.AutomationConditions", "TicketSourceCondition_Argument", c => c.Int(nullable: false));
            AlterColumn("helpdesk.AutomationConditions", "TicketSourceChangedCondition_Argument", c => c.Int(nullable: false));
            DropTable("helpdesk.TicketMailReceivingAddresses");
            AddForeignKey("helpdesk.EmailStamps", "TicketEvent_Id", "helpdesk.TicketEvents", "Id");
        }
    }
}
