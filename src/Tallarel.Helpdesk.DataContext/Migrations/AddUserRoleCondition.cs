namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddUserRoleCondition : DbMigration
    {
        public override void Up()
        {
            AddColumn("helpdesk.Conditions", "UserRoleOnUpdateCondition_Argument", c => c.Int(nullable: false));
            AddColumn("helpdesk.Conditions", "UserRoleOnUpdateCondition_Operator", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("helpdesk.Conditions", "UserRoleOnUpdateCondition_Operator");
            DropColumn("helpdesk.Conditions", "UserRoleOnUpdateCondition_Argument");
        }
    }

    partial class AddUserRoleCondition : System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AddUserRoleCondition));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201601141346520_AddUserRoleCondition"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
