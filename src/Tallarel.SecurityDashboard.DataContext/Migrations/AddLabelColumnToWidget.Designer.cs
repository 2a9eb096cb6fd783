namespace Tallarel.SecurityDashboard.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class AddLabelColumnToWidget : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddLabelColumnToWidget));
        
        string IMigrationMetadata.Id
        {
            get { return "202403131213082_AddLabelColumnToWidget"; }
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
