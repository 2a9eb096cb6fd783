namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class FixedAssets : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FixedAssets));
        
        string IMigrationMetadata.Id
        {
            get { return "202510031001257_FixedAssets"; }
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
