namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class RemoveCC : DbMigration
    {
        public override void Up()
        {
            DropColumn("helpdesk.Actions", "ccUsers");
            DropColumn("helpdesk.Conditions", "CCChangedCondition_Operator");
            DropColumn("helpdesk.Conditions", "CCChangedCondition_CCUsersInDB");
            DropColumn("helpdesk.Conditions", "CCUserCondition_Operator");
            DropColumn("helpdesk.Conditions", "CCUserCondition_CCUsersInDB");
            DropColumn("helpdesk.TicketEvents", "TicketCCChangedEvent_CCAddedUserIdsInDB");
            DropColumn("helpdesk.TicketEvents", "TicketCCChangedEvent_CCAddedUserFullNamesInDB");
            DropColumn("helpdesk.TicketEvents", "TicketCCChangedEvent_CCRemovedUserIdsInDB");
            DropColumn("helpdesk.TicketEvents", "TicketCCChangedEvent_CCRemovedUserFullNamesInDB");
            DropColumn("helpdesk.Tickets", "CCInDB");
        }
        
        public override void Down()
        {
            AddColumn("helpdesk.Tickets", "CCInDB", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCCChangedEvent_CCRemovedUserFullNamesInDB", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCCChangedEvent_CCRemovedUserIdsInDB", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCCChangedEvent_CCAddedUserFullNamesInDB", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketCCChangedEvent_CCAddedUserIdsInDB", c => c.String());
            AddColumn("helpdesk.Conditions", "CCUserCondition_CCUsersInDB", c => c.String());
            AddColumn("helpdesk.Conditions", "CCUserCondition_Operator", c => c.Int(nullable: false));
            AddColumn("helpdesk.Conditions", "CCChangedCondition_CCUsersInDB", c => c.String());
            AddColumn("helpdesk.Conditions", "CCChangedCondition_Operator", c => c.Int(nullable: false));
            AddColumn("helpdesk.Actions", "ccUsers", c => c.String());
        }
    }

    partial class RemoveCC : System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(RemoveCC));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201512161300482_RemoveCC"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
