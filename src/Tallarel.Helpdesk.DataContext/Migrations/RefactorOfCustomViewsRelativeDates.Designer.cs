using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RefactorOfCustomViewsRelativeDates : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RefactorOfCustomViewsRelativeDates));

        public override void Up()
        {
            RenameColumn(table: "helpdesk.ViewConditions", name: "DaysSinceTicketCreationDateViewCondition_Operator", newName: "TicketCreationWithinRangeViewCondition_Operator");
            RenameColumn(table: "helpdesk.ViewConditions", name: "DaysSinceTicketCreationDateViewCondition_Argument", newName: "TicketCreationWithinRangeViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "DaysSinceTicketLastUpdateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "DaysSinceTicketLastUpdateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "HoursSinceTicketCreationDateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "HoursSinceTicketCreationDateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "HoursSinceTicketLastUpdateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "HoursSinceTicketLastUpdateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "MinutesSinceTicketCreationDateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "MinutesSinceTicketCreationDateViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "MinutesSinceTicketLastUpdateViewCondition_Operator");
            DropColumn("helpdesk.ViewConditions", "MinutesSinceTicketLastUpdateViewCondition_Argument");
            AddColumn("helpdesk.ViewConditions", "TicketLastUpdateWithinRangeViewCondition_Operator", c => c.Int());
            AddColumn("helpdesk.ViewConditions", "TicketLastUpdateWithinRangeViewCondition_Argument", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.ViewConditions", "TicketLastUpdateWithinRangeViewCondition_Argument");
            DropColumn("helpdesk.ViewConditions", "TicketLastUpdateWithinRangeViewCondition_Operator");
            RenameColumn(table: "helpdesk.ViewConditions", name: "TicketCreationWithinRangeViewCondition_Operator", newName: "DaysSinceTicketCreationDateViewCondition_Operator");
            RenameColumn(table: "helpdesk.ViewConditions", name: "TicketCreationWithinRangeViewCondition_Argument", newName: "DaysSinceTicketCreationDateViewCondition_Argument");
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
        
        string IMigrationMetadata.Id { get { return "201711091407204_RefactorOfCustomViewsRelativeDates"; } }
        
        string IMigrationMetadata.Source { get { return null; } }
        
        string IMigrationMetadata.Target { get { return Resources.GetString("Target"); } }
    }
}
