namespace Tallarel.Interoperability.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class UserRemoteAccessDeviceId : DbMigration
    {
        public override void Up()
        {
            AddColumn("interoperability.Users", "UserRemoteAccessDeviceId", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("interoperability.Users", "UserRemoteAccessDeviceId");
        }
    }
}
