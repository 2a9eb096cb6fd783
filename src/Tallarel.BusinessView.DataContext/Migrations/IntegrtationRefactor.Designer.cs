namespace Tallarel.BusinessView.DataContext.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class IntegrtationRefactor : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(IntegrtationRefactor));
        
        string IMigrationMetadata.Id {
            get { return "202202171546175_IntegrtationRefactor"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
