namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class AdditionalEmailAddresses : DbMigration
    {
        public override void Up()
        {
            AddColumn("interoperability.Users", "UserRoleReport", c => c.Int(nullable: false, defaultValue: 2));
            AddColumn("interoperability.Users", "Emails", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("interoperability.Users", "Emails");
            DropColumn("interoperability.Users", "UserRoleReport");
        }
    }
}
