using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TicketAssignmentCustomFilteringFix : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TicketAssignmentCustomFilteringFix));

        string IMigrationMetadata.Id
        {
            get { return "201702131225143_TicketAssignmentCustomFilteringFix"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        /// <inheritdoc />
        public override void Up()
        {
            RenameColumn("helpdesk.Filters", "User_Id", "Initiator_Id");
            AddColumn("helpdesk.FilterGroups", "FilterType_TicketEventFilterType", c => c.Int());
            AddColumn("helpdesk.Filters", "TicketAssignmentEnabledUserFilter_UserEnabled", c => c.Boolean());
            AddColumn("helpdesk.Filters", "TicketEventDateFilter_DateFilterType", c => c.Int());
            AddColumn("helpdesk.Filters", "TicketEventTheEventFilter_EventType", c => c.Int());
        }
        
        /// <inheritdoc />
        public override void Down()
        {
            DropColumn("helpdesk.Filters", "TicketEventTheEventFilter_EventType");
            DropColumn("helpdesk.Filters", "TicketEventDateFilter_DateFilterType");
            DropColumn("helpdesk.Filters", "TicketAssignmentEnabledUserFilter_UserEnabled");
            DropColumn("helpdesk.FilterGroups", "FilterType_TicketEventFilterType");
            RenameColumn("helpdesk.Filters", "Initiator_Id", "User_Id");
        }
    }
}
