/*
 * Adds two non-nullable integer columns, an operator and an argument for an internal-comment
 * condition, to helpdesk.Conditions, and removes them on rollback.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ExtendCommentCondition : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.Conditions", "InternalCommentAddedCondition_Operator", c => c.Int(nullable: false));
            AddColumn("helpdesk.Conditions", "InternalCommentAddedCondition_Argument", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Down drops the columns in the reverse order of Up.
            DropColumn("helpdesk.Conditions", "InternalCommentAddedCondition_Argument");
            DropColumn("helpdesk.Conditions", "InternalCommentAddedCondition_Operator");
        }
    }
}
