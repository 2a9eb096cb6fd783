namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class PrimaryKeyOnDgDeviceFilesAuditAndDgDeviceAuditExtendedToInt64 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PrimaryKeyOnDgDeviceFilesAuditAndDgDeviceAuditExtendedToInt64));

        string IMigrationMetadata.Id
        {
            get { return "202102151043228_PrimaryKeyOnDgDeviceFilesAuditAndDgDeviceAuditExtendedToInt64"; }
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
