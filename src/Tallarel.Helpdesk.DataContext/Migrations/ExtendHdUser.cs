/*
 * Registers a migration whose Up and Down make no schema changes.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations {
    using System.Data.Entity.Migrations;
    
    public sealed partial class ExtendHdUser : DbMigration {
        public override void Up() {
        }
        
        public override void Down() {
        }
    }
}
