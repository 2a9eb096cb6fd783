namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class BusEvents_CascadeOnDelete : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BusEvents_CascadeOnDelete));

        string IMigrationMetadata.Id
        {
            get { return "202205180859364_BusEvents_CascadeOnDelete"; }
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
