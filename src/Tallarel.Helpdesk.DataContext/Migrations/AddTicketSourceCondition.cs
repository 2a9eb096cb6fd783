/*
 * Adds two nullable integer columns to the shared Conditions table to hold the ticket source
 * condition's operator and argument; Down drops them in reverse order.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddTicketSourceCondition : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.Conditions", "TicketSourceCondition_Operator", c => c.Int());
            AddColumn("helpdesk.Conditions", "TicketSourceCondition_Argument", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Conditions", "TicketSourceCondition_Argument");
            DropColumn("helpdesk.Conditions", "TicketSourceCondition_Operator");
        }
    }
}
