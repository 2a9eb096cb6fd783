namespace Tallarel.Helpdesk.DataContext.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class ExtendHdUser : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ExtendHdUser));

        string IMigrationMetadata.Id {
            get { return "202308012002512_ExtendHdUser"; }
        }

        string IMigrationMetadata.Source {
            get { return null; }
        }

        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
