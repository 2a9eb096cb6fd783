namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class RestrictedCategoryVisibilityForGroup : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RestrictedCategoryVisibilityForGroup));
        
        string IMigrationMetadata.Id
        {
            get { return "202309041232226_RestrictedCategoryVisibilityForGroup"; }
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
