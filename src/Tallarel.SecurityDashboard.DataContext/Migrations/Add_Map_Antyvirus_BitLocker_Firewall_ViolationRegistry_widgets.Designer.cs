namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class Add_Map_Antyvirus_BitLocker_Firewall_ViolationRegistry_widgets : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Add_Map_Antyvirus_BitLocker_Firewall_ViolationRegistry_widgets));

        string IMigrationMetadata.Id
        {
            get { return "202308311212504_Add_Map_Antyvirus_BitLocker_Firewall_ViolationRegistry_widgets"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
