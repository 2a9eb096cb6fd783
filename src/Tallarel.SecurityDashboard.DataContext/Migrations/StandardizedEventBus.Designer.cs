namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class StandardizedEventBus : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(StandardizedEventBus));

        string IMigrationMetadata.Id
        {
            get { return "202202082108070_StandardizedEventBus"; }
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
