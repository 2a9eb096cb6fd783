namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class BandwidthCosnsumerPrimaryKeyFix : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BandwidthCosnsumerPrimaryKeyFix));

        string IMigrationMetadata.Id
        {
            get { return "202012090450410_BandwidthCosnsumerPrimaryKeyFix"; }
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
