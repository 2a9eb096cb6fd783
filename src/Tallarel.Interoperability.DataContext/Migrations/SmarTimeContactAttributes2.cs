/*
 * Adds the non-nullable SmartTimePrivateTimeEnabled flag to interoperability.Users and drops it on
 * rollback.
 */
namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SmarTimeContactAttributes2 : DbMigration
    {
        public override void Up()
        {
            // The default is false, so rows that already exist start with the flag off.
            AddColumn("interoperability.Users", "SmartTimePrivateTimeEnabled", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("interoperability.Users", "SmartTimePrivateTimeEnabled");
        }
    }
}
