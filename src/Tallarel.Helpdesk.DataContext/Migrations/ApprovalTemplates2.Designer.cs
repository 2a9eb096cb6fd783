namespace Tallarel.Helpdesk.DataContext.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class ApprovalTemplates2 : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ApprovalTemplates2));

        string IMigrationMetadata.Id {
            get { return "202206031008014_ApprovalTemplates2"; }
        }

        string IMigrationMetadata.Source {
            get { return null; }
        }

        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
