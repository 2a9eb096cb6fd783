using System.Data.Entity.Migrations;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
    
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddUpdaterTicketRoleCondition : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("helpdesk.AutomationConditions", "UserTicketRoleCondition_Argument", c => c.Int());
            AddColumn("helpdesk.AutomationConditions", "UserTicketRoleCondition_Operator", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.AutomationConditions", "UserTicketRoleCondition_Operator");
            DropColumn("helpdesk.AutomationConditions", "UserTicketRoleCondition_Argument");
        }

        string IMigrationMetadata.Id
        {
            get { return "201702061459210_AddUpdaterTicketRoleCondition"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddUpdaterTicketRoleCondition));
    }
}
