using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class FieldMergeReasonDescriptionAdded : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FieldMergeReasonDescriptionAdded));
        
        string IMigrationMetadata.Id
        {
            get { return "201904110820164_FieldMergeReasonDescriptionAdded"; }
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
            AddColumn("helpdesk.TicketEvents", "TicketMergedWithAnotherEvent_MergeReasonDescription", c => c.String());
            AddColumn("helpdesk.TicketEvents", "TicketMergedWithThisEvent_MergeReasonDescription", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.TicketEvents", "TicketMergedWithThisEvent_MergeReasonDescription");
            DropColumn("helpdesk.TicketEvents", "TicketMergedWithAnotherEvent_MergeReasonDescription");
        }
    }
}
