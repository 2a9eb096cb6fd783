/*
 * Adds six pairs of nullable integer columns to helpdesk.ViewConditions, one pair for each
 * combination of days, hours or minutes with ticket creation or last update. In each pair, an
 * Operator column and an Argument column sit side by side, named after the condition type. The
 * migration adds no indexes or foreign keys, so Down only has to drop the same twelve columns.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddRelationDateViews : DbMigration
    {
        /// <summary>
        /// Columns are created as nullable int, so existing view condition rows get null for every
        /// new column.
        /// </summary>
        public override void Up()
        {
            // Days, Hours and Minutes pairs follow one pattern: the column names differ only in
            // unit and in CreationDate versus LastUpdate.
            AddColumn("helpdesk.ViewConditions", "DaysSinceTicketCreationDateViewCondition_Operator", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "DaysSinceTicketCreationDateViewCondition_Argument", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "DaysSinceTicketLastUpdateViewCondition_Operator", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "DaysSinceTicketLastUpdateViewCondition_Argument", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "HoursSinceTicketCreationDateViewCondition_Operator", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "HoursSinceTicketCreationDateViewCondition_Argument", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "HoursSinceTicketLastUpdateViewCondition_Operator", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "HoursSinceTicketLastUpdateViewCondition_Argument", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "MinutesSinceTicketCreationDateViewCondition_Operator", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "MinutesSinceTicketCreationDateViewCondition_Argument", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "MinutesSinceTicketLastUpdateViewCondition_Operator", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "MinutesSinceTicketLastUpdateViewCondition_Argument", c => c.Int());
        }
        
        /// <summary>
        /// Drops the columns in the reverse order of Up; with no constraints on them, the order is
        /// not needed for correctness.
        /// </summary>
        public override void Down()
        {
            // Dropping these columns deletes any time-based view conditions that were stored in
            // them.
            DropColumn("helpdesk.ViewConditions", "MinutesSinceTicketLastUpdateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "MinutesSinceTicketLastUpdateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "MinutesSinceTicketCreationDateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "MinutesSinceTicketCreationDateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "HoursSinceTicketLastUpdateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "HoursSinceTicketLastUpdateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "HoursSinceTicketCreationDateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "HoursSinceTicketCreationDateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "DaysSinceTicketLastUpdateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "DaysSinceTicketLastUpdateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "DaysSinceTicketCreationDateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "DaysSinceTicketCreationDateViewCondition_Operator");
        }
    }
}
