/*
 * Adds a nullable text Label column to securitydashboard.Widgets, and removes it again on
 * rollback.
 */
namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddLabelColumnToWidget : DbMigration
    {
        public override void Up()
        {
            AddColumn("securitydashboard.Widgets", "Label", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored label.
            DropColumn("securitydashboard.Widgets", "Label");
        }
    }
}
