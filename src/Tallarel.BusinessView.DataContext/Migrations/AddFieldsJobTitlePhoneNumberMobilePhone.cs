namespace Tallarel.BusinessView.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddFieldsJobTitlePhoneNumberMobilePhone : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddFieldsJobTitlePhoneNumberMobilePhone));
        
        string IMigrationMetadata.Id
        {
            get { return "201810100753519_AddFieldsJobTitlePhoneNumberMobilePhone"; }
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
            AddColumn("businessview.Users", "JobTitle", c => c.String());
            AddColumn("businessview.Users", "PhoneNumber", c => c.String());
            AddColumn("businessview.Users", "MobilePhone", c => c.String());
            CreateIndex("businessview.Users", "IdUserSupervisor", false, "IDX_IdUserSupervisor");
        }
        
        public override void Down()
        {
            DropColumn("businessview.Users", "MobilePhone");
            DropColumn("businessview.Users", "PhoneNumber");
            DropColumn("businessview.Users", "JobTitle");
            DropIndex("businessview.Users", "IDX_IdUserSupervisor");
        }
    }
}
